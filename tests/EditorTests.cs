/*
 * Drives the piece editor and the touch editor through their buttons and taps, then checks the
 * placed pieces or points, the saved map strings and the built track with its car. The piece
 * editor saves its map into a chosen slot and loads it into a play scene. The touch editor turns
 * taps into numbered points and drags them in edit mode, then builds a mesh track with start and
 * end markers, pickups and a finish. Each test starts a scene with Play.Start, so state set in one
 * test is rebuilt in the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// Single throws unless exactly one scene object has the name, so each lookup also asserts that
	/// the object is unique.
	/// </summary>
	static GameObject One(string name)
	{
		return Host.SceneObjects().Single(o => o.name == name);
	}

	/// <summary>
	/// Point_A is the child where the next piece is attached; the chain assertions compare each new
	/// piece's position with it.
	/// </summary>
	static Vector3 PointA(string piece)
	{
		return One(piece).transform.FindChild("Point_A").position;
	}

	/// <summary>
	/// nth picks among buttons with the same caption, in drawing order; the save slots all read
	/// "Empty" until used.
	/// </summary>
	static void PressText(string text, int nth = 0)
	{
		Play.Click(Host.Drawn.Where(d => d.Kind == "Button" && d.Text == text).ElementAt(nth).Rect);
	}

	/// <summary>
	/// A third argument of 1 makes a single tap with no drag.
	/// </summary>
	static void Tap(float x, float y)
	{
		Program.Touching(x, y, 1, Vector2.zero);
	}

	/// <summary>
	/// The Start_End marker positions come first, then the track mesh's vertices, so two builds of
	/// one track give equal arrays.
	/// </summary>
	static Vector3[] Track()
	{
		return Host.SceneObjects().Where(o => o.name == "Start_End(Clone)").Select(o => o.transform.position)
			.Concat(GameObject.Find("theObj").GetComponent<MeshFilter>().mesh.vertices).ToArray();
	}

	[Fact]
	public void PiecesChainAndSaveAndPlayBuildsTheSameMapWithTheCar()
	{
		Play.Start("Editor");
		PressText("3");
		PressText("7");
		PressText("5");
		Assert.Equal(PointA("Piesa_START(Clone)"), One("Piesa_3(Clone)").transform.position);
		Vector3 seven = One("Piesa_7(Clone)").transform.position;
		Assert.Equal(PointA("Piesa_3(Clone)"), seven);
		Assert.Equal(PointA("Piesa_7(Clone)"), One("Piesa_5(Clone)").transform.position);
		Play.Press("Grafica/Meniu/Editor/undo");
		Assert.Equal(0, Play.Count("Piesa_5(Clone)"));

		Play.Press("Grafica/Meniu/Editor/save_and_play");
		Assert.Equal(20, Host.Drawn.Count(d => d.Kind == "Button" && d.Text == "Empty"));
		PressText("Empty");
		// The second field equals the number of fields after it: 4 for -1, 3, 7, -1. The undone
		// piece 5 is absent.
		Assert.Equal("Lumea1#4#-1#3#7#-1", PlayerPrefs.GetString("CMap0"));
		Assert.Equal("Lumea1#4#-1#3#7#-1", PlayerPrefs.GetString("Nivel"));
		Assert.Equal("Teren_LoadEditor", Application.loadedLevelName);
		Assert.Equal(seven, One("Piesa_7(Clone)").transform.position);
		Assert.Equal(PointA("Piesa_7(Clone)"), One("Piesa_END(Clone)").transform.position);
		Assert.Equal(0, Play.Count("Piesa_5(Clone)"));
		Assert.NotNull(Play.Car());
	}

	[Fact]
	public void UndoKeepsTheStartPieceAndABareMapSavesAsStartAndEndAndShowsInItsSlot()
	{
		Play.Start("Editor");
		Play.Press("Grafica/Meniu/Editor/undo");
		Assert.Equal(1, Play.Count("Piesa_START(Clone)"));
		Play.Press("Grafica/Meniu/Editor/save_and_play");
		PressText("Empty", 5);
		// With no pieces, the count is 2, for -1 and -1, and the END piece sits on the START
		// piece's Point_A.
		Assert.Equal("Lumea1#2#-1#-1", PlayerPrefs.GetString("CMap5"));
		Assert.Equal(PointA("Piesa_START(Clone)"), One("Piesa_END(Clone)").transform.position);

		Host.LoadScene("Editor");
		Host.Frames(2);
		Play.Press("Grafica/Meniu/Editor/save_and_play");
		// The sixth button now shows the saved slot by its index, leaving 19 empty slots.
		Assert.Equal("Map 5", Host.Drawn.Where(d => d.Kind == "Button").ElementAt(5).Text);
		Assert.Equal(19, Host.Drawn.Count(d => d.Text == "Empty"));

		// Pieces stop where the saved map still fits when it is loaded.
		Play.Start("Editor");
		for (int i = 0; i < 52; i++)
			PressText("3");
		// Five of the 52 presses add no piece, and loading the saved map rebuilds all 47 pieces.
		Assert.Equal(47, Play.Count("Piesa_3(Clone)"));
		Play.Press("Grafica/Meniu/Editor/save_and_play");
		PressText("Empty");
		Assert.Equal(47, Play.Count("Piesa_3(Clone)"));
		Assert.Equal(1, Play.Count("Piesa_END(Clone)"));
		Assert.False(Play.Logged("exception"));
	}

	[Fact]
	public void TapsMakeATrackThatBuildsWithTheCarAndTryAgainRebuildsIt()
	{
		Play.Start("Touch_Editor");
		// With no points yet, edit points and build and test do nothing.
		Play.Press("Grafica/Meniu/Editor/edit_points");
		Tap(800, 320);
		Play.Press("Grafica/Meniu/Editor/edit_points");
		Play.Press("Grafica/Meniu/Editor/build_and_test");
		Assert.Null(Play.Car());
		Assert.False(Play.Logged("exception"));

		Tap(200, 320);
		Tap(700, 384);
		Tap(160, 320);
		Tap(900, 300);
		Tap(900, 340);
		// y follows (screen y - 320) / 64: 384 gives 1 and 300 gives -0.3125. The tap at x 160,
		// left of the previous tap, adds no point, so five taps make four points.
		Assert.Equal(new Vector3(-4.375f, 0, 0), One("Point_0").transform.position);
		Assert.Equal(new Vector3(6.4375f, 1, 0), One("Point_1").transform.position);
		Assert.Equal(new Vector3(15.5625f, -0.3125f, 0), One("Point_2").transform.position);
		Assert.Equal(new Vector3(18.5625f, 0.3125f, 0), One("Point_3").transform.position);
		Assert.Equal(0, Play.Count("Point_4"));
		Play.Press("Grafica/Meniu/Editor/undo");
		Assert.Equal(0, Play.Count("Point_3"));

		Play.Press("Grafica/Meniu/Editor/edit_points");
		Program.Touching(300, 500, 5, Vector2.zero);
		Host.Frame();
		Program.Touching(200, 320, 4, new Vector2(10, 16));
		Host.Frame();
		// Point_0 moves by 0.46875 and 0.75, which is 30 and 48 pixels at the 64 pixels per unit
		// seen on the y axis.
		Assert.Equal(new Vector3(-3.90625f, 0.75f, 0), One("Point_0").transform.position);
		// A drag that would pass the next point leaves the point where it was.
		Program.Touching(230, 368, 2, new Vector2(700, 0));
		Host.Frame();
		Assert.Equal(new Vector3(-3.90625f, 0.75f, 0), One("Point_0").transform.position);
		Play.Press("Grafica/Meniu/Editor/edit_points");
		Assert.Equal(new Vector3(15, 0, -10), GameObject.Find("Cam").transform.position);

		Play.Press("Grafica/Meniu/Editor/build_and_test");
		Mesh mesh = GameObject.Find("theObj").GetComponent<MeshFilter>().mesh;
		Assert.Equal(9, mesh.vertices.Length);
		Assert.Same(mesh, GameObject.Find("theObj").GetComponent<MeshCollider>().sharedMesh);
		Vector3[] track = Track();
		// track[0] and track[1] are the markers, at the first point and at the last point left
		// after the undo, Point_2.
		Assert.Equal(new Vector3(-3.90625f, 0.75f, 0), track[0]);
		Assert.Equal(new Vector3(15.5625f, -0.3125f, 0), track[1]);
		// The finish is one unit above the point and 16 along z.
		Assert.Equal(new Vector3(-3.90625f, 1.75f, 16), One("Finish(Clone)").transform.position);
		Assert.Equal(0, Play.Count("Coin_-1(Clone)") + Play.Count("Fuel(Clone)"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Point"));
		Assert.NotNull(Play.Car());
		Assert.Empty(Play.Buttons("Grafica/Meniu/Editor/build_and_test"));
		Play.Press("Grafica/Meniu/Editor/undo"); // the built track keeps its points

		Host.Frames(3100); // the tank runs dry: game over
		Play.Press("Grafica/Hud/game_over/yes_normal");
		Host.Frame();
		Assert.Equal("Touch_Editor", Application.loadedLevelName);
		Assert.Equal(track, Track());
		Assert.Equal(1, Play.Count("Finish(Clone)"));
		Assert.NotNull(Play.Car());

		Play.Press("Grafica/Hud/Icons/pause_icon");
		Play.Press("Grafica/Hud/pause/restart");
		Host.Frame();
		Assert.Equal(track, Track());
	}

	[Fact]
	public void OnlySpansMoreThanTwentyPointsFromTheEndGetPickupsAndTheNextOneTheFinish()
	{
		Play.Start("Touch_Editor");
		Random.seed = 7;
		for (int i = 0; i < 40; i++)
			Tap(900, 320);
		Play.Press("Grafica/Meniu/Editor/build_and_test");
		Vector3 Spot(int i) => new Vector3(3 * i + 6.5625f, 1, 16);
		Assert.Equal(Spot(20), One("Finish(Clone)").transform.position);
		Vector3[] pickups = Host.SceneObjects().Where(o => o.name == "Coin_-1(Clone)" || o.name == "Fuel(Clone)").Select(o => o.transform.position).ToArray();
		Assert.NotEmpty(pickups);
		// Spot(i) steps 3 units per point, as in the points from repeated taps at x 900 above.
		// Every pickup lies on Spot(0) to Spot(19), and the finish lies on Spot(20).
		Assert.All(pickups, p => Assert.Contains(p, Enumerable.Range(0, 20).Select(Spot)));
	}

	[Fact]
	public void AHeldTouchStopsAddingPointsAtTheThousandth()
	{
		Play.Start("Touch_Editor");
		Program.Touching(900, 320, 1005, Vector2.zero);
		// The held touch repeats 1005 times, yet the points stop at Point_999, a thousand in all.
		Assert.Equal(1, Play.Count("Point_999"));
		Assert.Equal(0, Play.Count("Point_1000"));
		Assert.False(Play.Logged("exception"));
	}

	[Fact]
	public void TheCarTakesTheDrawnTracksPickupsAndReachesItsFinish()
	{
		Play.Start("Touch_Editor");
		Random.seed = 7;
		Tap(200, 320);
		for (int i = 0; i < 40; i++)
			Tap(900, 320);
		Play.Press("Grafica/Meniu/Editor/build_and_test");
		Host.Log.Clear();
		Play.Hold("up", 1500);
		Assert.True(Play.Logged("sound: Sounds/Hit Fuel"));
		Assert.True(DataStatic.end_game);
		// Reaching the finish ends the game and unlocks the second level of the first world.
		Assert.False(((Level)((Scene)Staticinfo.scenes[0]).levels[1]).locked);
	}
}
