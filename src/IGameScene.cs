/// <summary>
/// Scene.ChangeTo calls these; OnEnterScene gets the previous scene's name, or null.
/// </summary>
public interface IGameScene
{
	void OnEnterScene(object lastScene);
	void OnLeaveScene();
}
