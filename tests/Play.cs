using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The game keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as play/ does, through the same builders.</summary>
static class Play
{
	/// <summary>A fresh start of the app: the scripts' and services' statics at their first values, a fresh engine, scene Meniu open.</summary>
	public static void Start(string scene = "Meniu")
	{
		FreshStatics(typeof(Meniu_all).Assembly);
		FreshStatics(typeof(Nextpeer).Assembly);
		Host.Reset();
		Host.Output = s => { };
		Builders.Register();
		Host.LoadScene("Meniu");
		Host.Frames(2);
		if (scene != "Meniu")
		{
			Host.LoadScene(scene);
			Host.Frames(2);
		}
	}

	static void FreshStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition || type.TypeInitializer == null && type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Length == 0)
				continue;
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (type.TypeInitializer != null)
			{
				// Reflection won't run a type initializer twice; a call from IL does.
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}

	public static IEnumerable<Drawn> Buttons(string texture)
	{
		return Host.Drawn.Where(d => d.Kind == "Button" && d.Texture == texture);
	}

	/// <summary>Clicks the last button drawn with that texture (the one on top), then runs a frame.</summary>
	public static void Press(string texture)
	{
		Drawn b = Buttons(texture).LastOrDefault();
		Assert.True(b != null, "no button " + texture);
		Click(b.Rect);
	}

	/// <summary>Clicks the middle of the rect, then runs two frames: the second draws what the click led to.</summary>
	public static void Click(Rect r)
	{
		Host.Click(r.x + r.width / 2, r.y + r.height / 2);
		Host.Frames(2);
	}

	/// <summary>Holds a key down for that many frames, then lets it go.</summary>
	public static void Hold(string key, int frames)
	{
		Host.SetKey(key, true);
		Host.Frames(frames);
		Host.SetKey(key, false);
	}

	public static bool Shows(string textOrTexture)
	{
		return Host.Drawn.Any(d => d.Texture == textOrTexture || d.Text == textOrTexture);
	}

	public static bool Logged(string part)
	{
		return Host.Log.Any(l => l.Contains(part));
	}

	public static GameObject Car()
	{
		return GameObject.FindGameObjectWithTag("Car");
	}

	public static int Count(string name)
	{
		return Host.SceneObjects().Count(o => o.name == name);
	}

	public const string Next = "Grafica/Meniu/Select/Next";
	public const string MainPlay = "Grafica/Meniu/Main/Play";
}
