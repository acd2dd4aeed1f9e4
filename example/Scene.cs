/*
 * Load builds one scene's objects under an inactive UI Root and fills each game component's
 * fields. Only then does it activate the root, so Awake and OnEnable run with those fields set; it
 * then sends Start and lets MultiBT pick its button. Frame moves the stub clock and broadcasts
 * Update, LateUpdate and OnGUI, and Click sends OnClick to a button's object. Every call works on
 * the stub's shared object list, which the next Load empties.
 */
using UnityEngine;

// Plays Unity's part for the game: builds a scene's objects as the scene file holds them and runs its frames.
public class Scene
{
	public InitiateDialogs Dialogs;
	public MultiBT Multi;
	public OnlineRewardBt Online;
	public OpenBoxButton Box;
	public UnityAdVideo Video;
	public ShowChallenge Challenge;
	public GameObject Hidden;
	public UIViewport Viewport;

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		// The parent is set before T is added, so under the still-inactive root T's Awake and
		// OnEnable wait; a new GameObject already holds a Transform, which the ?? hands back
		// instead of adding a second.
		go.transform.parent = parent;
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>
	/// Always adds, even when a component of that type is already there, so the Challenge object
	/// gets two distinct labels for Content and Progress.
	/// </summary>
	static T On<T>(Component beside) where T : Component, new()
	{
		return beside.gameObject.AddComponent<T>();
	}

	static Transform At(string name, Transform parent, float x, float y)
	{
		Transform t = Add<Transform>(name, parent);
		t.position = new Vector3(x, y, 0);
		return t;
	}

	public static Scene Load(int level)
	{
		// Empties the stub's object list, so objects and Scene references from an earlier Load no
		// longer receive any messages.
		Application.LoadLevel(level);
		Transform root = new GameObject("UI Root").transform;
		// Held inactive while wiring: ShowChallenge.OnEnable reads Content and Progress at once,
		// and they would still be null if it ran on AddComponent.
		root.gameObject.SetActive(false);
		Scene s = new Scene();

		InitiateDialogs d = s.Dialogs = Add<InitiateDialogs>("Dialogs", root);
		d.Container = Add<Transform>("Container", d.transform).gameObject;
		d.Common = Add<Transform>("Common", d.transform).gameObject;
		d.Common.SetActive(false);
		d.CommonTitle = Add<UILabel>("Title", d.Common.transform);
		d.CommonContent = Add<UILabel>("Content", d.Common.transform);
		d.CommonOk = Add<UIButton>("OK", d.Common.transform);

		s.Multi = Add<MultiBT>("MultiBT", root);
		s.Online = Add<OnlineRewardBt>("Online", s.Multi.transform);
		s.Online.OnlineTime = On<UILabel>(s.Online);
		s.Online.OnlineButton = On<UIButton>(s.Online);
		s.Online.OnlineTimeScale = On<TweenScale>(s.Online);
		s.Box = Add<OpenBoxButton>("Box", s.Multi.transform);
		s.Box.boxNumNeed = On<UILabel>(s.Box);
		s.Box.numBg = On<UISprite>(s.Box);
		On<TweenScale>(s.Box);
		s.Video = Add<UnityAdVideo>("Video", s.Multi.transform);
		s.Video.UnityAds = On<UIButton>(s.Video);
		s.Multi.OnlineBt = s.Online.gameObject;
		s.Multi.BoxBt = s.Box.gameObject;
		s.Multi.VideoBt = s.Video.gameObject;

		s.Challenge = Add<ShowChallenge>("Challenge", root);
		s.Challenge.Content = On<UILabel>(s.Challenge);
		s.Challenge.Progress = On<UILabel>(s.Challenge);
		Add<TestPlatform>("TestPlatform", root);
		s.Hidden = Add<ShowInScene>("Backdrop", root).gameObject;
		Add<UISprite>("Picture", s.Hidden.transform);

		Camera main = Add<Camera>("Main Camera", null);
		main.gameObject.tag = "MainCamera";
		main.transform.position = new Vector3(0, 0, -10);
		s.Viewport = On<UIViewport>(Add<Camera>("Viewport", root));
		s.Viewport.topLeft = At("TopLeft", root, -2, 2);
		s.Viewport.bottomRight = At("BottomRight", root, 2, -2);

		// Activating wakes every component in the tree that is active in the hierarchy; the hidden
		// Common dialog and its children are skipped.
		root.gameObject.SetActive(true);
		// Start goes out only after activation, so every Awake has run first; SetMultiButton comes
		// after Start.
		Send("Start");
		s.Multi.SetMultiButton();
		return s;
	}

	static void Send(string message)
	{
		// FindObjectsOfType<Transform> yields one Transform for each active GameObject, so each
		// such object gets the message once, on all its components.
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) t.gameObject.SendMessage(message);
	}

	public static void Frame(float seconds)
	{
		// Frame(0) runs the messages without moving the clock; the tests use it to refresh labels.
		Time.frameCount++;
		Time.realtimeSinceStartup += seconds;
		Send("Update");
		Send("LateUpdate");
		Send("OnGUI");
	}

	// The one of MultiBT's buttons that shows.
	public string Shown()
	{
		// Checked online first, then box; anything else reports video without looking at VideoBt.
		return Online.gameObject.activeSelf ? "online" : Box.gameObject.activeSelf ? "box" : "video";
	}

	public static void Click(Component button)
	{
		button.gameObject.SendMessage("OnClick");
	}

	// A character: two bones, two skinned parts and a plain one.
	public static Transform Character()
	{
		Transform root = new GameObject("Character").transform;
		// Both skinned parts share this two-bone array, each with two Matrix4x4.identity bind
		// poses and four default bone weights; the hat is a plain MeshRenderer with its own
		// MeshFilter.
		Transform[] bones = { Add<Transform>("Hip", root), Add<Transform>("Spine", root) };
		foreach (string name in new[] { "Body", "Legs" })
		{
			SkinnedMeshRenderer part = Add<SkinnedMeshRenderer>(name, root);
			part.sharedMesh = Quad(64, part);
			part.sharedMesh.bindposes = new[] { Matrix4x4.identity, Matrix4x4.identity };
			part.sharedMesh.boneWeights = new BoneWeight[4];
			part.bones = bones;
		}
		MeshRenderer hat = Add<MeshRenderer>("Hat", root);
		On<MeshFilter>(hat).sharedMesh = Quad(32, hat);
		return root;
	}

	// Four corners, textured with a size x size picture.
	static Mesh Quad(int size, Renderer renderer)
	{
		renderer.sharedMaterial = new Material { mainTexture = new Texture2D(size, size, TextureFormat.RGB565, false) };
		// All four vertices sit at the origin; the UVs run (0,0), (1,0), (0,1), (1,1), so index 3
		// is the top-right corner.
		return new Mesh { vertices = new Vector3[4], uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) } };
	}
}
