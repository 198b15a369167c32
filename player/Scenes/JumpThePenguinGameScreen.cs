// Scene table: jump the penguin (its game script is not in the tree: the frame alone).
public static partial class SceneTable
{
	static void JumpThePenguinGameScreen()
	{
		MiniGameFrame();
	}
}
