/*
 * Calls Boaster's Facebook and Twitter methods and Kakao's link senders as the scenes do. It runs
 * Program.Play before checking answers that arrive later, and reads them from Result and the
 * printed log. Opened parses the last kakaolink URL printed into unescaped parameters, so each
 * Kakao test checks what the link would carry.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.Json;
using Facebook;
using PriveLio.SocialAPI;
using UnityEngine;
using Xunit;

/// <summary>Facebook, Twitter and KakaoTalk sharing, called as the game's scenes call them.</summary>
public class SharingTests : GameTest
{
	/// <summary>The parameters of the last URL opened, unescaped.</summary>
	Dictionary<string, string> Opened()
	{
		string text = output.ToString();
		// 29 is the length of the searched prefix; LastIndexOf picks the latest send and Trim
		// drops the line break.
		string url = text.Substring(text.LastIndexOf("OpenURL: kakaolink://sendurl?") + 29).Trim();
		Dictionary<string, string> query = new Dictionary<string, string>();
		// Splitting on & and = before decoding works because the sent values are escaped, as
		// SendURLOpensKakaoLinkWithEscapedValues checks.
		foreach (string pair in url.Split('&'))
			query[pair.Split('=')[0]] = WebUtility.UrlDecode(pair.Split('=')[1]);
		return query;
	}

	[Fact]
	public void ReadyToPublishSignsInAsksPublishThenAnswersAtOnce()
	{
		Boaster.FacebookReadyToPublish(Result);
		Program.Play();
		Assert.True(result);
		// Sign-in asks for public_profile first, and publish_actions is requested afterwards.
		Assert.Contains("permissionList : public_profile\n", output.ToString());
		Assert.Contains("permissionList : public_profile, publish_actions\n", output.ToString());

		result = null;
		// The permission is now held, so the answer comes at once without Play.
		Boaster.FacebookReadyToPublish(Result);
		Assert.True(result);
	}

	[Fact]
	public void PostIsTrueWhenPostedAndFalseWhenCancelled()
	{
		Boaster.FacebookPost("I cleared level 3", Result);
		Program.Play();
		Assert.True(result);
		Assert.Contains("Facebook: posted I cleared level 3", output.ToString());

		// Makes dialogs cancel, so the post answers false.
		FB.cancelDialogs = true;
		Boaster.FacebookPost("again", Result);
		Program.Play();
		Assert.False(result);
	}

	[Fact]
	public void LikePagePostsTheLike()
	{
		Boaster.FacebookLikePage("https://example.com/puzzle", Result);
		Program.Play();
		Assert.True(result);
		Assert.Contains("Facebook: liked https://example.com/puzzle", output.ToString());
	}

	[Fact]
	public void TwitSignsInAndPostsButNotAnEmptyMessage()
	{
		Boaster.Twit("New record!", Result);
		Program.Play();
		Assert.True(result);
		Assert.Contains("Twitter: posted New record!", output.ToString());

		Boaster.Twit("", Result);
		Program.Play();
		Assert.False(result);
	}

	[Fact]
	public void TwitWithoutKeyFails()
	{
		// Without the consumer secret the tweet is refused and nothing is posted.
		context.twitterConsumerSecret = null;
		Boaster.Twit("New record!", Result);
		Program.Play();
		Assert.False(result);
		Assert.DoesNotContain("Twitter: posted", output.ToString());
	}

	[Fact]
	public void KakaoIsAvailableOnlyWithKakaoLinkInstalled()
	{
		Assert.False(Kakao.IsAvailable());
		NativeInterface.installedSchemes.Add("kakaolink");
		Assert.True(Kakao.IsAvailable());
		// Cleared so that later tests see no installed scheme.
		NativeInterface.installedSchemes.Clear();
	}

	[Fact]
	public void SendURLOpensKakaoLinkWithEscapedValues()
	{
		// Both values hold & or =, which must come back whole after parsing.
		Kakao.SendURL("https://example.com/?a=1&b=2", "Tom & Jerry");
		Dictionary<string, string> query = Opened();
		Assert.Equal("Tom & Jerry", query["msg"]);
		Assert.Equal("https://example.com/?a=1&b=2", query["url"]);
		Assert.Equal("link", query["type"]);
		Assert.Equal("com.example.puzzle", query["appid"]);
		Assert.Equal("1.0", query["appver"]);
		Assert.Equal("2.0", query["apiver"]);
	}

	[Fact]
	public void SendAppLinkCarriesIosThenAndroidMetainfo()
	{
		// A 1536×2048 screen is expected to give devicetype pad. The size is then put back to
		// 720×1280, where the second send gives phone.
		Screen.width = 1536;
		Screen.height = 2048;
		Kakao.SendAppLink("https://example.com", "Play");
		Screen.width = 720;
		Screen.height = 1280;
		Dictionary<string, string> query = Opened();
		Assert.Equal("Puzzle", query["appname"]);
		Assert.Equal("app", query["type"]);
		// The metainfo parameter is JSON whose metainfo array lists iOS first, then Android.
		JsonElement metainfo = JsonDocument.Parse(query["metainfo"]).RootElement.GetProperty("metainfo");
		Assert.Equal("ios", metainfo[0].GetProperty("os").GetString());
		Assert.Equal("pad", metainfo[0].GetProperty("devicetype").GetString());
		Assert.Equal("https://itunes.apple.com/app/id123456789?mt=8", metainfo[0].GetProperty("installurl").GetString());
		Assert.Equal("example://example", metainfo[0].GetProperty("executeurl").GetString());
		Assert.Equal("android", metainfo[1].GetProperty("os").GetString());
		Assert.Equal("market://details?id=com.example.puzzle", metainfo[1].GetProperty("installurl").GetString());

		Kakao.SendAppLink("https://example.com", "Play");
		Assert.Contains("phone", Opened()["metainfo"]);
	}
}
