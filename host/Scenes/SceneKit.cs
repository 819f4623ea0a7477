// Helpers the host's scene builders use to lay out only the objects, tags, components and links that the
// game's scripts look up. Everything is placed in screen pixels under one orthographic UI camera.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a builder of Scenes as the scene of that name.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public static partial class Scenes
{
	private static int slot;

	/// <summary>Registers every builder marked [Scene] with the engine.</summary>
	public static void RegisterAll()
	{
		foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			foreach (SceneAttribute a in m.GetCustomAttributes(typeof(SceneAttribute), false))
				Engine.RegisterScene(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
		// The sprite every animation (AnimationLoad) draws its frames with.
		Engine.RegisterPrefab("Prefabs/Sprite/Sprite", Engine.BuildPrefab(() => new GameObject("Sprite", typeof(Renderer))));
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>Sets a field, private ones too, as the scene's inspector values would.</summary>
	public static void Set(object target, string field, object value)
	{
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name + "." + field);
	}

	/// <summary>The UI camera that the game's buttons cast their rays from, and a main camera.</summary>
	public static void Cameras()
	{
		slot = 0;
		GameObject ui = Obj("UI Root (2D)");
		GameObject uiCamera = Obj("Camera", ui);
		uiCamera.transform.position = new Vector3(0, 0, -100);
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		GameObject main = Obj("Main Camera", null, "MainCamera");
		main.transform.position = new Vector3(0, 0, -100);
		main.AddComponent<Camera>();
	}

	public static GameObject Label(string name, GameObject parent = null, string text = "")
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	/// <summary>The NetWork-tagged object that the network scripts sit on, with the StaticMessage texts they show.</summary>
	public static GameObject NetWork()
	{
		GameObject network = Obj("NetWork", null, "NetWork");
		network.AddComponent<StaticMessage>();
		return network;
	}

	/// <summary>An Info_MessageBox with its "Text" label, hidden until the game shows it.</summary>
	public static GameObject InfoBox(string name, GameObject parent = null)
	{
		GameObject box = Obj(name, parent);
		box.AddComponent<Info_MessageBox>();
		box.AddComponent<RotatActor>();
		Label("Text", box);
		box.SetActive(false);
		return box;
	}

	public static GameObject Input(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<UIInput>().text = "";
		return go;
	}

	/// <summary>A game button that reports to the NetWork object, put in the next free place on screen.</summary>
	public static Button Button(string name, Button.ButtonActions action, string text = null, GameObject parent = null)
	{
		GameObject go = Place(Obj(name, parent));
		Button b = go.AddComponent<Button>();
		b.buttonAction = action;
		b.text = text;
		b.boxColliderSize = new Vector3(80, 40, 1);
		return b;
	}

	/// <summary>A ButtonFunction button (local actions), put in the next free place on screen.</summary>
	public static ButtonFunction Function(string name, ButtonFunction.ButtonType type, GameObject parent = null)
	{
		GameObject go = Place(Obj(name, parent));
		go.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		ButtonFunction f = go.AddComponent<ButtonFunction>();
		f.buttonType = type;
		return f;
	}

	private static GameObject Place(GameObject go)
	{
		go.transform.position = new Vector3(-420 + (slot % 8) * 110, 280 - (slot / 8) * 50, 0);
		slot++;
		return go;
	}
}
