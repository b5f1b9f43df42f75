/*
 * Posts to Facebook and Twitter from coroutines and reports the outcome through an optional bool
 * callback. Each public method only starts a coroutine. The Facebook ones first run
 * coFacebookReadyForPublish, which logs in, loads the granted permissions, asks for
 * publish_actions if it is missing and then sets fbInit. Static flags hold the shared state:
 * fbCancel/fbDone and twCancel/twDone are reset when a request starts and set by SDK callbacks or
 * the event handlers, and the coroutines poll them once per frame until one becomes true.
 */
using UnityEngine;


using System;
using System.Collections;
using System.Collections.Generic;

using Facebook;
using Facebook.MiniJSON;
using PriveLio.Diagnostics;

namespace PriveLio.SocialAPI
{
	public static class Boaster
	{
		/// <summary>
		/// Becomes true only after login and the publish permission step finish, and stays true for
		/// the rest of the run, so every later request skips that setup.
		/// </summary>
		static bool fbInit = false;
		/// <summary>
		/// These flags are shared by all Facebook calls. A coroutine waits while both are false, so
		/// a request started before another ends resets and reads the same flags.
		/// </summary>
		static bool fbCancel;
		static bool fbDone;

		/// <summary>
		/// Null until the first /me/permissions reply is parsed; coFacebookLogin polls until it
		/// becomes non-null.
		/// </summary>
		static List<string> permissions;
		
		// facebook functions

		public static void FacebookReadyToPublish(Action<bool> callback)
		{
			TaskManager.StartCoroutine(coFacebookReadyForPublish(callback));
		}
		
		public static void FacebookPost(string message, Action<bool> callback = null)
		{
			TaskManager.StartCoroutine(coFacebookPostMessage(message, callback));
		}

		public static void FacebookLikePage(string url, Action<bool> callback = null)
		{
			TaskManager.StartCoroutine(coFacebookLikePage(url, callback));
		}
		
		// twit functions
		
		public static void Twit(string message, Action<bool> callback = null)
		{
			TaskManager.StartCoroutine(coTwit(message, callback));
		}

		/// <summary>
		/// Returns false while the list has not loaded yet, the same result as for a permission
		/// that was not granted.
		/// </summary>
		static private bool isPermissionExist(string perm)
		{
			if(permissions != null)
				return permissions.Contains(perm);

			return false;
		}

		static void buildPermissionList()
		{
			// Fills permissions asynchronously from the Graph API reply; for example
			// {"data":[{"permission":"publish_actions",...}]} gives ["publish_actions"]. Only the
			// permission field of each entry is kept.
			FB.API("/me/permissions", Facebook.HttpMethod.GET, delegate(FBResult response)
			{
				Debug.Log("Boaster.buildPermissionList response : " + response.Text);

				var data = parseResult(response.Text);
				Debugger.Assert(data.ContainsKey("data"));

				if(data.ContainsKey("data"))
				{
					var entries = (List<object>)data["data"];

					permissions = new List<string>();
                    foreach (Dictionary<string, object> p in entries)
						permissions.Add((string)p["permission"]);
					
					Debug.Log("permissionList : " + String.Join(", ", permissions.ToArray()));
				}
			});
		}
		
		static IEnumerator coFacebookLogin()
		{
			// When a session already exists, nothing here runs, so permissions may still be null
			// and isPermissionExist then reports publish_actions as missing.
			if(! FB.IsLoggedIn)
			{
				FB.Login(string.Empty, delegate(FBResult result) 
				{
					Debug.Log("FB.Login result:" + result.Text);
				});

				while(! FB.IsLoggedIn)
					yield return 0;

				buildPermissionList();
				while(permissions == null)
					yield return 0;

				if(fbCancel)
					yield break;
			}
		}
		
		static IEnumerator coFacebookReadyForPublish(Action<bool> callback = null)
		{
			if(fbInit)
			{
				Platform.SafeCallback(callback, fbInit);
				yield break;
			}

			fbCancel = false;
			fbDone = false;
			
			yield return Platform.Info.StartCoroutine(coFacebookLogin());
			if(! FB.IsLoggedIn)
			{
				Platform.SafeCallback(callback, fbInit);
				yield break;
			}

			if(! isPermissionExist("publish_actions"))
			{
				bool login2 = false;
				// Asks again for publish_actions and waits for the reply, whatever its outcome. A
				// cancel raised meanwhile through fbCancel ends setup with false.
				FB.Login("publish_actions", delegate(FBResult result) 
				{
					Debug.Log("FB.Login2 result:" + result.Text);
					login2 = true;
				});

				while(! login2)
					yield return 0;

				if(fbCancel)
				{
					Platform.SafeCallback(callback, fbInit);
					yield break;
				}

				// Refreshes the list without waiting for it; fbInit is set straight afterwards.
				buildPermissionList();
			}
			
			fbInit = true;
			Platform.SafeCallback(callback, fbInit);
		}
		
		public static Dictionary<string, object> parseResult(string res)
		{
            return (Dictionary<string, object>)Json.Deserialize(res);
		}

		static IEnumerator coFacebookLikePage(string url, Action<bool> callback)
		{
			yield return Platform.Info.StartCoroutine(coFacebookReadyForPublish());
			
			if(! fbInit)
			{
				Platform.SafeCallback(callback, fbInit);
				yield break;
			}
			
			// Locals with these names hide the static flags, so only this request's API callback
			// ends the wait. The callback reports true once any reply arrives.
			bool fbCancel = false;
			bool fbDone	= false;
			
			FB.API ("/me/og.likes", Facebook.HttpMethod.POST, delegate(FBResult result) 
			{ 
				Debug.Log(result.Text); 
				fbDone = true;
			}, new Dictionary<string, string>{{"object", url}});
			
			while(! fbDone && ! fbCancel)
				yield return 0;
			
			Platform.SafeCallback(callback, fbDone);
		}

		static IEnumerator coFacebookPostMessage(string message, Action<bool> callback)
		{
			yield return Platform.Info.StartCoroutine(coFacebookReadyForPublish());
			
			if(! fbInit)
			{
				Platform.SafeCallback(callback, fbInit);
				yield break;
			}
				
			fbCancel = false;
			fbDone = false;
			
			// Every Feed argument except the message is left empty. The optional cancelled entry
			// in the reply JSON decides the result.
			FB.Feed(
				string.Empty, string.Empty, 
				string.Empty, message, string.Empty, string.Empty, 
				string.Empty, string.Empty, string.Empty, 
				string.Empty, null, delegate (FBResult result) 
				{
					var dict = parseResult(result.Text);
					if(dict.ContainsKey("cancelled"))
						fbCancel = (bool)dict["cancelled"];
					
					Debug.Log(result.Text); 
					fbDone = true; 
				});
			
			while(! fbDone && ! fbCancel)
				yield return 0;
				
			// Reports true unless the dialog reply said cancelled or a handler set fbCancel.
			Platform.SafeCallback(callback, ! fbCancel);
		}

		// facebook event methods
		// ------------------------------------------------

		static void facebookLoginFailed (string error)
		{
			// The failure handlers set fbCancel and the success handlers set fbDone, which ends
			// whichever wait loop is polling them.
			Debug.Log ("Facebook login failed: " + error);
			fbCancel = true;
		}
		
		static void facebookReauthorizationFailed (string error)
		{
			Debug.Log ("facebookReauthorizationFailed : " + error);
			fbCancel = true;
		}
		
		static void facebookDialogFailed ( string error )
		{
			Debug.Log ("facebookDialogFailed: " + error);
			fbCancel = true;
		}
		
		static void facebookComposerCompleted (bool didSucceed)
		{
			Debug.Log ("facebookComposerCompletedEvent did succeed: " + didSucceed);
			if(didSucceed)
			{
				fbDone = true;
			}
			else
			{
				fbCancel = true;
			}
		}
		
		static void facebookDialogCompletedWithUrl (string url)
		{
			Debug.Log ("facebookDialogCompletedWithUrl: " + url);

			fbDone = true;
		}
		
		static void facebookGraphRequestCompleted (object json)
		{
			Debug.Log ("facebookGraphRequestCompleted succeed: " + json);
			fbDone = true;
		}		
		
		static void facebookGraphRequestFailed (string error)
		{
			Debug.Log ("facebookGraphRequestFailed failed : " + error);
			fbCancel = true;
		}
		
		
		// ------------------------------------------------
				
		static bool twInit = false;
		/// <summary>
		/// Reset at the start of every coTwit call and set by the Twitter event handlers below.
		/// </summary>
		static bool twCancel;
		static bool twDone;

		static IEnumerator coTwit(string message, Action<bool> callback)
		{
			// Initialises the plugin and subscribes the login-failure, post-failure and
			// post-success handlers, once per run.
			if(! twInit)
			{
				Twitter.Init(Context.SocialPlatformBase.twitterConsumerKey, Context.SocialPlatformBase.twitterConsumerSecret);
				Twitter.loginFailedEvent += twitterLoginFailed;
				Twitter.postFailedEvent += twitterPostFailed;
				Twitter.postSucceededEvent += twitterPostSucceeded;
				twInit = true;
			}

			twCancel = false;
			twDone = false;

			if(! Twitter.IsLoggedIn())
			{
				Twitter.ShowLoginDialog();
				// A login failure sets twCancel, which also skips the post below.
				while(! Twitter.IsLoggedIn() && ! twCancel)
					yield return 0;
			}

			if(! twCancel)
				Twitter.PostStatusUpdate(message);

			while(! twDone && ! twCancel)
				yield return 0;

			// True only after the post-success event; a failure gives false.
			Platform.SafeCallback(callback, twDone);
		}
	
		static void twitterLoginFailed (string err)
		{
			Debug.Log ("twitterLoginFailed : " + err);
			twCancel = true;
		}
		
		static void twitterPostFailed (string err)
		{
			Debug.Log("twitterPostFailed : " + err);
			twCancel = true;
		}
		
		static void twitterRequestSucceeded (object obj)
		{
			twDone = true;
		}
		
		static void twitterPostSucceeded ()
		{
			twDone = true;
		}
		
		static void twitterSheetCompleted(bool success)
		{
			if(success)
				twDone = true;
			else
				twCancel = true;
		}
	}
}
