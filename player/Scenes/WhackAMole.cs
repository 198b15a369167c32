// Scene table: whack-a-mole (its game script is not in the tree: the frame, WhackAMoleManager and the Timer).
public static partial class SceneTable
{
	static void WhackAMole()
	{
		MiniGameTimer();
		MiniGameFrame<WhackAMoleManager>();
	}
}
