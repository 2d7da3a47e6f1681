using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part, as a scene and a hand would do it: objects made and wired, touches given in world units.
public abstract class Play
{
	protected readonly StringWriter log = new StringWriter();
	static int placed;

	protected Play(string scene = "MainMenu")
	{
		Player.Release();
		Application.LoadLevel(scene);
		// Console output goes to log, one writer per test.
		Console.SetOut(log);
		// At z -10 the camera faces the z 0 plane where Make puts every object, so Screen gives
		// usable points.
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
	}

	// An object with the components the scripts switch (sound and animation off, as in the scenes); of more
	// than one child, each child has one child too.
	protected static GameObject Make(string name, int children = 0, float x = 0, float y = 0, GameObject parent = null)
	{
		var o = new GameObject(name);
		o.transform.SetParent(parent?.transform);
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<BoxCollider>();
		o.AddComponent<MeshRenderer>();
		o.AddComponent<AudioSource>().enabled = false;
		o.AddComponent<Animator>().enabled = false;
		o.AddComponent<tk2dSprite>();
		o.AddComponent<tk2dTextMesh>();
		o.AddComponent<tk2dButton>();
		o.AddComponent<ScaleTo>().enabled = false;
		for (int i = 0; i < children; i++)
			Make(name + i, children > 1 ? 1 : 0, x, y, o).transform.localPosition = new Vector3(0, 0, 0);
		return o;
	}

	// A script on its own object, its GameObject fields handed objects of their names, each in a place of
	// its own out of the way.
	protected static T Tool<T>(float x = 0, float y = 0) where T : MonoBehaviour, new()
	{
		T script = Make(typeof(T).Name, 3, x, y).AddComponent<T>();
		foreach (var field in typeof(T).GetFields())
			if (field.FieldType == typeof(GameObject) && field.GetValue(script) == null)
				field.SetValue(script, Make(field.Name, 6, 20 + 2 * (placed++ % 100), 50));
		return script;
	}

	protected static void Place(GameObject o, float x, float y, GameObject parent = null)
	{
		o.transform.SetParent(parent?.transform);
		o.transform.position = new Vector3(x, y, 0);
	}

	protected static GameObject Child(GameObject o, int index) => o.transform.GetChild(index).gameObject;

	protected static float X(GameObject o) => o.transform.position.x;

	protected static float Y(GameObject o) => o.transform.position.y;

	protected static void Off(params GameObject[] objects)
	{
		foreach (var o in objects)
			o.SetActive(false);
	}

	protected static Vector3 Screen(float x, float y) => Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

	// Press on the tool, move the touch onto the target as it is once pressed, a frame, held a while, release.
	protected static void Drag(Component tool, GameObject onto, float hold = 0) =>
		Drag(tool, () => onto.transform.position, hold);

	protected static void Drag(Component tool, Func<Vector3> onto, float hold = 0)
	{
		Player.Press(Screen(tool.transform.position.x, tool.transform.position.y));
		// The target is read only after the press, so a target that moves on being pressed is
		// followed.
		Player.Move(Screen(onto().x, onto().y));
		Player.Frame();
		Player.Run(hold);
		Player.Release();
	}

	protected static void DropAway(Component tool) => Drag(tool, () => new Vector3(3, -3.5f, 0));

	// Dropped away from its target, the tool goes back to its place, and its button and pointer return.
	protected static void DroppedElsewhere(Type type, float x, float y)
	{
		// Reflection lets a runtime type reach the generic Tool; the arguments must be boxed
		// floats to match its parameters.
		var tool = (MonoBehaviour)typeof(Play).GetMethod(nameof(Tool), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
			.MakeGenericMethod(type).Invoke(null, new object[] { -1f, -1f });
		if (type == typeof(AntDragScript))
			tool.gameObject.AddComponent<DoctorScaleTo>();
		var button = type.GetField("button")?.GetValue(tool) as GameObject;
		if (button != null)
			button.GetComponent<ScaleTo>().enabled = true;
		DropAway(tool);
		Player.Run(0.3f);
		Assert.Equal(x, tool.transform.position.x, 3);
		Assert.Equal(y, tool.transform.position.y, 3);
		Assert.True(button == null || button.GetComponent<MeshRenderer>().enabled && button.GetComponent<ScaleTo>().enabled);
		// Of these pointers only ToolPointer should be active; names the type lacks are skipped.
		foreach (var name in new[] { "Pointer", "SteelPointer", "StethoPoint", "NeedelPoint", "ToolPointer" })
			if (type.GetField(name)?.GetValue(tool) is GameObject pointer)
				Assert.Equal(name == "ToolPointer", pointer.activeSelf);
	}
}
