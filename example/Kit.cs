// Scene-building helpers for the host: what a scene file holds (objects, components, inspector
// fields, button bindings), written in code.
using System;
using System.Reflection;
using UnityEngine;

public static class Kit
{
	public static GameObject Obj(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, string tag = null)
	{
		return Obj(name, parent == null ? null : parent.transform, tag);
	}

	/// <summary>A GUI control on a new object under parent, with its text where it has one.</summary>
	public static T Ui<T>(string name, GameObject parent, string text = null) where T : dfControl
	{
		T control = Obj(name, parent).AddComponent<T>();
		if (text != null && control is TextControl)
			(control as TextControl).Text = text;
		return control;
	}

	/// <summary>A button whose click calls action, as a dfEventBinding to a public method does.</summary>
	public static dfButton Button(string name, GameObject parent, string text, Action action)
	{
		dfButton button = Ui<dfButton>(name, parent, text);
		if (action != null)
			button.Click += (control, args) => action();
		return button;
	}

	/// <summary>
	/// Fills the unset inspector fields (public or [SerializeField]) of a script that hold a GUI control,
	/// an engine component or a GameObject with new child objects named after the field, carrying that component; arrays
	/// of components get the given length, their children named field + index.
	/// </summary>
	public static T Fill<T>(T script, int arrayLength = 0) where T : Component
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
				continue;
			if (field.GetCustomAttribute<HideInInspector>() != null || field.GetCustomAttribute<NonSerializedAttribute>() != null)
				continue;
			Type type = field.FieldType;
			object value = field.GetValue(script);
			if (type.IsArray && IsFillable(type.GetElementType()) && arrayLength > 0 && (value == null || ((Array)value).Length == 0))
			{
				Array array = Array.CreateInstance(type.GetElementType(), arrayLength);
				for (int i = 0; i < arrayLength; i++)
					array.SetValue(Make(type.GetElementType(), field.Name + i, script.transform), i);
				field.SetValue(script, array);
			}
			else if (IsFillable(type) && (value == null || (value is UnityEngine.Object && (UnityEngine.Object)value == null)))
				field.SetValue(script, Make(type, field.Name, script.transform));
		}
		return script;
	}

	static bool IsFillable(Type type)
	{
		// The game's own scripts are found at run time or set by hand; only GUI controls and engine parts are made.
		return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
			&& (type.Name.StartsWith("df") || type.Namespace == "UnityEngine"));
	}

	static object Make(Type type, string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		return type == typeof(GameObject) ? (object)go : go.AddComponent(type);
	}
}
