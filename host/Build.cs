using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small helpers the scene builders use to put together what a Unity scene or prefab holds:
/// objects, menu items with their animation states, texts, sprites and clips. All art is a blank
/// placeholder.
/// </summary>
public static class Build
{
	public static readonly Sprite Blank = Sprite("Blank");

	public static Sprite Sprite(string name)
	{
		return new Sprite(name);
	}

	public static Sprite[] Sprites(params string[] names)
	{
		Sprite[] sprites = new Sprite[names.Length];
		for (int i = 0; i < names.Length; i++)
			sprites[i] = Sprite(names[i]);
		return sprites;
	}

	public static AudioClip[] Clips(params string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = new AudioClip(names[i]);
		return clips;
	}

	/// <summary>An empty object under parent (or a scene root when parent is null).</summary>
	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Obj(string name, Transform parent)
	{
		return Obj(name, parent, new Vector3(0, 0, 0));
	}

	public static SpriteRenderer SpriteObj(string name, Transform parent, Vector3 localPosition)
	{
		SpriteRenderer renderer = Obj(name, parent, localPosition).AddComponent<SpriteRenderer>();
		renderer.sprite = Blank;
		renderer.color = new Color(1, 1, 1, 1);
		return renderer;
	}

	public static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.AddComponent<MeshRenderer>();
		TextMesh textMesh = go.AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	/// <summary>
	/// A menu item as the screens hold them: a sprite (or a text), a 2D collider for taps, and
	/// the animation states "Start" (hidden), "Enter" (shown, or hidden for the HUD's score items
	/// that only "Show" brings in), "Show" (shown) and "Exit" (hidden).
	/// </summary>
	public static T Item<T>(string name, Transform parent, Vector3 localPosition, string text = null, bool enterShown = true) where T : MenuItem
	{
		GameObject go = Obj(name, parent, localPosition);
		if (text == null)
		{
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
			renderer.sprite = Blank;
		}
		else
		{
			go.AddComponent<MeshRenderer>();
			go.AddComponent<TextMesh>().text = text;
		}
		BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(2f, 1f);
		MenuItemAnimation animation = go.AddComponent<MenuItemAnimation>();
		animation._AnimationData = new MenuItemStateData[]
		{
			State("Start", localPosition, 0f),
			State("Enter", localPosition, enterShown ? 1f : 0f),
			State("Exit", localPosition, 0f),
			State("Show", localPosition, 1f),
		};
		return go.AddComponent<T>();
	}

	static MenuItemStateData State(string name, Vector3 position, float scale)
	{
		MenuItemStateData state = new MenuItemStateData();
		state._StateName = name;
		state._Position = position;
		state._Scale = new Vector3(scale, scale, scale);
		state._Color = new Color(1, 1, 1, 1);
		state._TotalTime = 0.3f;
		return state;
	}

	public static MenuItemButton Button(string name, Transform parent, Vector3 localPosition, bool enterShown = true)
	{
		MenuItemButton button = Item<MenuItemButton>(name, parent, localPosition, null, enterShown);
		button._NormalStateImage = Blank;
		button._ClickedStateImage = Blank;
		button._DisabledStateImage = Blank;
		return button;
	}

	public static MenuItemToggle Toggle(string name, Transform parent, Vector3 localPosition)
	{
		MenuItemToggle toggle = Item<MenuItemToggle>(name, parent, localPosition);
		toggle._StateImages = Sprites("On", "Off");
		toggle._DisabledStateImage = Blank;
		return toggle;
	}

	public static MenuItemText Label(string name, Transform parent, Vector3 localPosition, string text)
	{
		MenuItemText label = Item<MenuItemText>(name, parent, localPosition, text);
		label._TextMeshShadow = Text(name + "Shadow", label.transform, new Vector3(0, 0, 0.01f), text);
		return label;
	}

	/// <summary>A score card: player name and number, 10 frame texts and 21 chance texts.</summary>
	public static ScoreCard Card(string name, Transform parent, Vector3 localPosition)
	{
		ScoreCard card = Obj(name, parent, localPosition).AddComponent<ScoreCard>();
		card._PlayerName = Text("PlayerName", card.transform, new Vector3(-4, 0.5f, 0), string.Empty);
		card._PlayerNumber = Text("PlayerNumber", card.transform, new Vector3(-4, 0, 0), string.Empty);
		card._FrameScoreTextArray = new TextMesh[10];
		for (int i = 0; i < 10; i++)
			card._FrameScoreTextArray[i] = Text("Frame" + i, card.transform, new Vector3(-3 + i * 0.7f, -0.3f, 0), string.Empty);
		card._ChanceScoreTextArray = new TextMesh[21];
		for (int i = 0; i < 21; i++)
			card._ChanceScoreTextArray[i] = Text("Chance" + i, card.transform, new Vector3(-3 + i * 0.35f, 0.3f, 0), string.Empty);
		return card;
	}

	/// <summary>A pin indicator with one sprite per pin number.</summary>
	public static PinIndicator Indicator(string name, Transform parent, Vector3 localPosition)
	{
		PinIndicator indicator = Obj(name, parent, localPosition).AddComponent<PinIndicator>();
		indicator._ActiveSprite = Sprite("PinActive");
		indicator._DeActiveSprite = Sprite("PinDown");
		indicator._PinIndicatorArray = new SpriteRenderer[10];
		for (int i = 0; i < 10; i++)
			indicator._PinIndicatorArray[i] = SpriteObj("PinSprite" + i, indicator.transform, new Vector3(i * 0.2f, 0, 0));
		return indicator;
	}

	/// <summary>Lays items out on a grid of the screen so that no two colliders overlap.</summary>
	public class Grid
	{
		int miNext;

		public Vector3 Next()
		{
			int column = miNext % 7;
			int row = miNext / 7;
			miNext++;
			return new Vector3(-7.5f + column * 2.5f, 4f - row * 1.25f, 0);
		}
	}
}
