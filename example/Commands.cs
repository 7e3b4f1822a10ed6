/*
 * Parses one script line, finds the object it names by root name and child path, and turns the
 * command into pointer, key, message or push input around Engine.Frame calls, or into printed
 * state. Run resolves the object first, so the words after the object's path become the rest of
 * the command. Tree prints paths in the root/child form that Find and TryFind accept. Show and
 * Describe print a component's public fields and readable properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.UI;

// The example's commands, one a line: tap, drag, click, type, key, send, push, wait, show, tree, quit.
public static class Commands
{
	/// <summary>
	/// Runs one command line; false once the program should end.
	/// </summary>
	public static bool Run(string line)
	{
		string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing and keep the input loop going.
		if (a.Length == 0 || a[0].StartsWith("#"))
		{
			return true;
		}
		Console.WriteLine("> " + line.Trim());
		// A path may hold spaces: it is the longest run of words after the command that names an object.
		int next = 1;
		GameObject obj = null;
		// Tries the longest run of words first, down to a[1] alone. For example, "drag girl 3 4"
		// tries "girl 3 4" and "girl 3", then finds "girl", leaving rest "3 4". With no match,
		// next ends at 2.
		for (int n = a.Length; n > 1 && obj == null; n--)
		{
			obj = TryFind(string.Join(" ", a[1..n]));
			next = n;
		}
		string rest = string.Join(" ", a.Skip(next));
		// Only these commands work without an object; the message shows just the first word after
		// the command.
		if (obj == null && a[0] != "push" && a[0] != "wait" && a[0] != "key" && a[0] != "tree" && a[0] != "quit")
		{
			Console.WriteLine("no object " + (a.Length > 1 ? a[1] : ""));
			return true;
		}
		switch (a[0])
		{
			case "tap":
				// Press and release each get their own frame at the object's screen point.
				Vector3 p = ScreenPoint(obj);
				Engine.SetPointer(p, true);
				Engine.Frame();
				Engine.SetPointer(p, false);
				Engine.Frame();
				break;
			case "drag":
				// The target is an object or a world point x y; a last number after it holds the item there that long.
				Vector3 from = ScreenPoint(obj);
				float hold = 0;
				int last = rest.LastIndexOf(' ');
				// A trailing number counts as the hold only when the whole rest is not an object
				// and what precedes it is an object or two words. "3 4 1.5" holds 1.5 at point
				// (3,4), while "3 4" stays a point with no hold.
				if (TryFind(rest) == null && last > 0 && float.TryParse(rest[(last + 1)..], NumberStyles.Float, CultureInfo.InvariantCulture, out hold) && (TryFind(rest[..last]) != null || rest[..last].Split(' ').Length == 2))
				{
					rest = rest[..last];
				}
				else
				{
					// TryParse may have set hold before a later test failed, so it is cleared.
					hold = 0;
				}
				string[] xy = rest.Split(' ');
				// Find throws ArgumentException when rest names neither an object nor an x y pair.
				Vector3 to = TryFind(rest) == null && xy.Length == 2 ? Camera.main.WorldToScreenPoint(new Vector3(Number(xy[0]), Number(xy[1]), 0)) : ScreenPoint(Find(rest));
				Engine.SetPointer(from, true);
				Engine.Frame();
				// Thirty steps move the held pointer linearly; step 30 lands exactly on the
				// target.
				for (int i = 1; i <= 30; i++)
				{
					Engine.SetPointer(Vector3.Lerp(from, to, i / 30f), true);
					Engine.Frame();
				}
				// Runs for hold with the pointer still down, then releases.
				Engine.Run(hold);
				Engine.SetPointer(to, false);
				Engine.Frame();
				break;
			case "click":
				// Invokes the UI Button's listeners directly, with no pointer input.
				obj.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
				Engine.Frame();
				break;
			case "type":
				obj.GetComponent<InputField>().text = rest;
				break;
			case "key":
				// Enum.Parse matches the word after key to a KeyCode name and throws on an unknown
				// name.
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				Engine.Frame();
				break;
			case "send":
				// At most one argument: everything after the method name, converted by Argument.
				string[] call = rest.Split(' ', 2);
				if (call.Length > 1)
				{
					obj.SendMessage(call[0], Argument(call[1]));
				}
				else
				{
					obj.SendMessage(call[0]);
				}
				Engine.Frame();
				break;
			case "push":
				// Reads words from a rather than rest, so a longer word run that matched an object
				// cannot shorten the value.
				FirebaseMessaging.Deliver(new Dictionary<string, string> { { a[1], string.Join(" ", a.Skip(2)) } });
				Engine.Frame();
				break;
			case "wait":
				Engine.Run(Number(a[1]));
				break;
			case "show":
				Show(obj);
				break;
			case "tree":
				// Only root objects are listed; Unity's bool test skips destroyed ones.
				foreach (GameObject g in Engine.Objects.Where(g => g && g.transform.parent == null).ToArray())
				{
					Tree(g.transform, g.name);
				}
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + a[0]);
				break;
		}
		return true;
	}

	/// <summary>
	/// The object at a path: the root object's name, then child names with '/'.
	/// </summary>
	public static GameObject Find(string path)
	{
		return TryFind(path) ?? throw new ArgumentException("no object " + path);
	}

	static GameObject TryFind(string path)
	{
		// Splits at the first slash only. The first part must equal a root's name and the
		// remainder goes to Transform.Find; among roots with the same name, the first whose path
		// resolves wins.
		string[] parts = path.Split('/', 2);
		foreach (GameObject g in Engine.Objects)
		{
			if (g && g.transform.parent == null && g.name == parts[0])
			{
				Transform t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
				if (t != null)
				{
					return t.gameObject;
				}
			}
		}
		return null;
	}

	static Vector3 ScreenPoint(GameObject g)
	{
		Collider2D c2 = g.GetComponent<Collider2D>();
		Collider c = g.GetComponent<Collider>();
		// Using the bounds centre keeps a collider offset, such as the bed's 0.8, in the returned
		// point.
		Vector3 world = c2 != null ? c2.bounds.center : c != null ? c.bounds.center : g.transform.position;
		return Camera.main.WorldToScreenPoint(world);
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Only exact lowercase true and false become bools. Integers are tried before floats, so "3"
	/// is an int and "3.5" a float; anything else stays a string.
	/// </summary>
	static object Argument(string s)
	{
		if (s == "true" || s == "false")
		{
			return s == "true";
		}
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
		{
			return i;
		}
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
		{
			return f;
		}
		return s;
	}

	static void Tree(Transform t, string path)
	{
		Console.WriteLine(path + (t.gameObject.activeInHierarchy ? "" : " (inactive)"));
		foreach (Transform c in t)
		{
			Tree(c, path + "/" + c.name);
		}
	}

	static void Show(GameObject g)
	{
		Transform t = g.transform;
		Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " inactive") + " position " + t.position + " scale " + t.localScale + " rotation " + t.eulerAngles);
		foreach (Component c in g.GetComponents<Component>())
		{
			Console.WriteLine("  " + c.GetType().Name);
			// DeclaredOnly at each level, from the concrete type up to but excluding the engine
			// base types, prints each script member once.
			for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object v;
					// Getters that throw are skipped, and indexers and write-only properties never
					// reach WriteLine.
					try
					{
						if (m is FieldInfo f)
						{
							v = f.GetValue(c);
						}
						else if (m is PropertyInfo pi && pi.CanRead && pi.GetIndexParameters().Length == 0)
						{
							v = pi.GetValue(c);
						}
						else
						{
							continue;
						}
					}
					catch (Exception)
					{
						continue;
					}
					Console.WriteLine("    " + m.Name + " = " + Describe(v));
				}
			}
		}
	}

	static string Describe(object v)
	{
		if (v is UnityEngine.Object o)
		{
			return o ? o.name : "null";
		}
		// Strings are excluded because they enumerate as chars; an int array {1, 2} prints as "[1,
		// 2]".
		if (v is IEnumerable e && !(v is string))
		{
			return "[" + string.Join(", ", e.Cast<object>().Select(Describe)) + "]";
		}
		return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
