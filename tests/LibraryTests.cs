/*
 * These tests check a game library's behaviour: event dispatch, component lookup helpers, loading
 * of animation data, animation containers, maths helpers, array storage in saved preferences,
 * random and sequential pickers, resource counting, barrel layout, player info and highscore
 * requests. Each test builds named GameObjects through Add<T>, sets fields directly and asserts on
 * the results. Tests that need engine hooks such as Awake call Host.RunFrame before asserting.
 * Every test starts from an empty scene and empty PlayerPrefs, because the constructor resets
 * both.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// The engine stand-in keeps one scene for the whole process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Logs each event it gets as "name from sender". During the dispatch it can also add or remove
/// another listener on the sender, which lets a test change the listener list while a dispatch is
/// running.
/// </summary>
public class Listener : DTMonoBehaviour
{
	/// <summary>
	/// Gets one entry per OnEvent call, so a listener registered twice logs twice for a single
	/// dispatch.
	/// </summary>
	public List<string> m_Received = new List<string>();
	public DTMonoBehaviour m_AddOnEvent;
	public DTMonoBehaviour m_RemoveOnEvent;

	/// <summary>
	/// It logs first, then adds, then removes, so the change to the list happens while the sender
	/// is still dispatching this event.
	/// </summary>
	public override void OnEvent(DTEvent evt)
	{
		m_Received.Add(evt.GetName() + " from " + evt.GetSender().name);
		if (m_AddOnEvent != null)
			evt.GetSender().AddEventListener(evt.GetName(), m_AddOnEvent);
		if (m_RemoveOnEvent != null)
			evt.GetSender().RemoveEventListener(evt.GetName(), m_RemoveOnEvent);
	}
}

/// <summary>
/// Reports sound as off, so PlaySound's check of the game's setting can be tested.
/// </summary>
public class SilentGame : BasicGame
{
	public override bool IsSoundOn()
	{
		return false;
	}
}

public class LibraryTests
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so this runs before every test. Clearing
	/// PlayerPrefs makes every key start out missing, which the default-value and PlayerInfo tests
	/// rely on.
	/// </summary>
	public LibraryTests()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// The name given here is what Listener prints as the sender's name.
	/// </summary>
	static T Add<T>(string szName) where T : Component
	{
		return new GameObject(szName).AddComponent<T>();
	}

	//-----------------------------------------------------------------
	[Fact]
	public void DispatchReachesEachListenerAndQueuesChangesMadeDuringIt()
	{
		DTMonoBehaviour sender = Add<DTMonoBehaviour>("Sender");
		Listener first = Add<Listener>("First");
		Listener second = Add<Listener>("Second");
		Listener late = Add<Listener>("Late");
		sender.AddEventListener("Go", first);
		sender.AddEventListener("Go", second);
		// The duplicate registration is kept, so second is called twice for each "Go".
		sender.AddEventListener("Go", second);
		first.m_AddOnEvent = late;
		first.m_RemoveOnEvent = second;

		// During this dispatch, first adds late and removes second. The assertions show the change
		// only takes effect once the dispatch ends: second is still called twice and late is not
		// called.
		sender.DispatchEvent("Go");
		Assert.Equal(new[] { "Go from Sender" }, first.m_Received);
		// Removed during the dispatch, so still called (twice, added twice) until it ended.
		Assert.Equal(2, second.m_Received.Count);
		Assert.Empty(late.m_Received);

		// Both fields are cleared so the next dispatch does not add late again or remove anything.
		first.m_AddOnEvent = first.m_RemoveOnEvent = null;
		sender.DispatchEvent("Go");
		// Second stays at 2 because the one remove call took out both of its registrations.
		Assert.Equal(2, second.m_Received.Count);
		Assert.Single(late.m_Received);
		// "Other" has no listeners. First stays at 2, one entry for each "Go" dispatch.
		sender.DispatchEvent("Other");
		Assert.Equal(2, first.m_Received.Count);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void HelpersFindChildComponentsByPath()
	{
		DTMonoBehaviour helper = Add<DTMonoBehaviour>("Root");
		GameObject child = new GameObject("Child");
		child.transform.parent = helper.transform;
		GameObject label = new GameObject("Label");
		label.transform.parent = child.transform;
		SpriteText text = label.AddComponent<SpriteText>();
		PackedSprite sprite = child.AddComponent<PackedSprite>();
		sprite.animations = new[] { new UVAnimation { name = "Idle", m_iFrameCount = 4 }, new UVAnimation { name = "Run", m_iFrameCount = 8 } };

		// The path is resolved from the given object through its children.
		Assert.Same(text, helper.GetSpriteText(helper.gameObject, "Child/Label"));
		Assert.Null(helper.GetSpriteText(helper.gameObject, "Child/Missing"));
		// The child exists but has no ActionButton, so the lookup gives null.
		Assert.Null(helper.GetActionButton(helper.gameObject, "Child"));

		helper.SetText(text, "Hello");
		Assert.Equal("Hello", text.Text);
		// Selects the "Run" animation at frame 5. The frame count that follows is 8, which comes
		// from Run's m_iFrameCount and not from Idle's 4.
		helper.SetSpriteFrame(child, "Run", 5);
		Assert.Equal("Run", helper.GetSpriteAnim(child));
		Assert.Equal(5, helper.GetSpriteFrame(child));
		Assert.Equal(8, helper.GetSpriteFrameCount(child));
		// Label has no PackedSprite, so it gives an empty name, not null.
		Assert.Equal(string.Empty, helper.GetSpriteAnim(label));

		// Only an instanced material is destroyed, and reading renderer.material instances it.
		Renderer renderer = child.AddComponent<Renderer>();
		Material material = renderer.material;
		helper.TryDestroyMaterialRecursively(helper.transform);
		// This uses UnityEngine.Object's bool conversion, which is false once the object is
		// destroyed.
		Assert.False(material);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void PlaySoundFollowsTheGamesSoundSetting()
	{
		DTMonoBehaviour helper = Add<DTMonoBehaviour>("Helper");
		AudioSource source = helper.gameObject.AddComponent<AudioSource>();
		AudioClip clip = new AudioClip();
		BasicGame game = Add<BasicGame>("Game");
		// The frame lets the new BasicGame become the instance that GetInstance returns.
		Host.RunFrame(0.02f);
		Assert.Same(game, BasicGame.GetInstance());
		helper.PlaySound(source, clip);
		Assert.True(source.isPlaying);
		Assert.Same(clip, source.clip);

		source.Stop();
		Add<SilentGame>("Silent");
		// The test relies on the silent game becoming the one PlaySound consults. Calling
		// PlaySound without a clip then leaves the source stopped.
		Host.RunFrame(0.02f);
		helper.PlaySound(source);
		Assert.False(source.isPlaying);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void FlashAnimationLoadsRecordsTimesAndEvents()
	{
		DTFlashAnimation anim = (DTFlashAnimation)ScriptableObject.CreateInstance(typeof(DTFlashAnimation));
		Array data = new Array();
		data.Add(2.5f);
		// The first value is the duration and each string after it is one track. Keyframes are
		// split by '|' and values by ','. "0,z_arm,1,2,45,1,2,0.5" reads as time 0, name expanded
		// to zombie_arm, x 1, y 2, rotation 45, scale 1 and 2, and alpha 0.5. "1" is a keyframe
		// with a time only, and "1.5,hit,step" carries events.
		data.Add("0,z_arm,1,2,45,1,2,0.5|1|1.5,hit,step|2,a,b,c,d,e");
		// Nine values: the first eight form the record and the ninth, "land", is an event. The
		// zzz_ prefix also expands, giving zombie_leg.
		data.Add("0.5,zzz_leg,3,4,0,1,1,1,land");
		anim.LoadData(data);

		Assert.Equal(2.5f, anim.m_fDuration);
		Assert.Equal(2, anim.m_Tracks.length);
		DTFlashAnimationTrack track = (DTFlashAnimationTrack)anim.m_Tracks[0];
		DTFlashAnimationKeyFrame full = (DTFlashAnimationKeyFrame)track.m_KeyFrames[0];
		Assert.Equal("zombie_arm", full.m_szObjectName);
		Assert.Equal(new[] { 1f, 2f, 45f, 1f, 2f, 0.5f }, new[] { full.m_fPosX, full.m_fPosY, full.m_fRot, full.m_fScaleX, full.m_fScaleY, full.m_fAlpha });
		Assert.Null(full.m_Events);
		DTFlashAnimationKeyFrame timeOnly = (DTFlashAnimationKeyFrame)track.m_KeyFrames[1];
		Assert.Equal(1f, timeOnly.m_fTime);
		Assert.Equal(string.Empty, timeOnly.m_szObjectName);
		DTFlashAnimationKeyFrame events = (DTFlashAnimationKeyFrame)track.m_KeyFrames[2];
		Assert.Equal("hit,step", events.m_Events.ToString());
		// Fewer than eight values hold no record, only events.
		Assert.Equal("a,b,c,d,e", ((DTFlashAnimationKeyFrame)track.m_KeyFrames[3]).m_Events.ToString());
		DTFlashAnimationKeyFrame leg = (DTFlashAnimationKeyFrame)((DTFlashAnimationTrack)anim.m_Tracks[1]).m_KeyFrames[0];
		Assert.Equal("zombie_leg", leg.m_szObjectName);
		Assert.Equal("land", leg.m_Events.ToString());

		// A reload destroys the old tracks and keyframes.
		Array again = new Array();
		again.Add(1f);
		again.Add("0");
		anim.LoadData(again);
		Assert.Equal(1, anim.m_Tracks.length);
		// The keyframes and tracks from the first load now test false, so the reload destroyed
		// them.
		Assert.False(track);
		Assert.False(full);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void FlashAnimation2LoadsPivotBrightnessAndTween()
	{
		DTFlashAnimation2 anim = (DTFlashAnimation2)ScriptableObject.CreateInstance(typeof(DTFlashAnimation2));
		Array data = new Array();
		data.Add(3f);
		// Read in order: time 0, the name kept as z_head, transform 5 and 6, position 1 and 2,
		// rotation 90, two values the test does not check, alpha 0.75, brightness 0.5, and tween
		// 2, which reads as true. "blink" is the thirteenth value, so it becomes an event.
		data.Add("0,z_head,5,6,1,2,90,1,1,0.75,0.5,2,blink|2|3,a,b,c,d,e");
		anim.LoadData(data);

		DTFlashAnimationTrack2 track = (DTFlashAnimationTrack2)anim.m_Tracks[0];
		DTFlashAnimationKeyFrame2 frame = (DTFlashAnimationKeyFrame2)track.m_KeyFrames[0];
		Assert.Equal("z_head", frame.m_szObjectName);
		Assert.Equal(new[] { 5f, 6f, 1f, 2f, 90f, 0.75f, 0.5f }, new[] { frame.m_fTransformX, frame.m_fTransformY, frame.m_fPosX, frame.m_fPosY, frame.m_fRot, frame.m_fAlpha, frame.m_fBrightness });
		Assert.True(frame.m_bTween);
		Assert.Equal("blink", frame.m_Events.ToString());
		Assert.Null(((DTFlashAnimationKeyFrame2)track.m_KeyFrames[1]).m_Events);
		// Fewer than twelve values hold no record, only events.
		Assert.Equal("a,b,c,d,e", ((DTFlashAnimationKeyFrame2)track.m_KeyFrames[2]).m_Events.ToString());

		Array again = new Array();
		again.Add(1f);
		// Exactly twelve values, so this is a record with no events. Its last value, 0, reads as a
		// tween of false.
		again.Add("0,a,0,0,0,0,0,1,1,1,1,0");
		anim.LoadData(again);
		Assert.False(track);
		Assert.False(((DTFlashAnimationKeyFrame2)((DTFlashAnimationTrack2)anim.m_Tracks[0]).m_KeyFrames[0]).m_bTween);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void ContainersKeepAnimationsByName()
	{
		DTFlashAnimationContainer container = Add<DTFlashAnimationContainer>("Anims");
		DTFlashAnimationContainer2 container2 = Add<DTFlashAnimationContainer2>("Anims2");
		Array walk = new Array();
		container.AddAnimation("Walk", walk);
		container2.AddAnimation("Walk", walk);

		Assert.Same(walk, container.GetAnimation("Walk"));
		Assert.Same(walk, container2.GetAnimation("Walk"));
		Assert.Null(container.GetAnimation("Run"));
		Assert.Null(container2.GetAnimation("Run"));
		// A second animation added under the same name throws ArgumentException instead of
		// replacing the first.
		Assert.Throws<ArgumentException>(() => container.AddAnimation("Walk", walk));
	}

	//-----------------------------------------------------------------
	[Fact]
	public void PartsTakeTheirHierarchyAtAwake()
	{
		DTFlashAnimationPart part = Add<DTFlashAnimationPart>("Body");
		GameObject arm = new GameObject("Arm");
		arm.transform.parent = part.transform;
		GameObject hand = new GameObject("Hand");
		hand.transform.parent = arm.transform;
		DTFlashAnimationPart2 part2 = Add<DTFlashAnimationPart2>("Head");
		SpriteBase sprite = part2.gameObject.AddComponent<SpriteBase>();
		// The frame runs Awake, which is where the parts record their transform, hierarchy and
		// sprite.
		Host.RunFrame(0.02f);

		// m_Hierarchy is non-public, so reflection is needed to read it.
		Array hierarchy = (Array)typeof(DTFlashAnimationPart).GetField("m_Hierarchy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(part);
		// The order goes from the root down through each child: Body, then Arm, then Hand.
		Assert.Equal("Body (UnityEngine.GameObject),Arm (UnityEngine.GameObject),Hand (UnityEngine.GameObject)", hierarchy.ToString());
		Assert.Same(part.transform, part.m_Transform);
		Assert.Same(sprite, part2.m_Sprite);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void MathsSmoothsWrapsAndRounds()
	{
		Assert.Equal(1f, Maths.InterpolateNumber(0, 1, 4, 0.5f));
		Assert.Equal(0.5f, Maths.InterpolateNumber(1, 0, 1, 0.5f));
		Assert.Equal(5f, Maths.DeltaInterpolateTo(0, 10, 0.1f, 5));
		// A step of 1 × 50 toward 10 lands exactly on 10, so the result never goes past the
		// target. A rate of 0 leaves the start value 3 unchanged.
		Assert.Equal(10f, Maths.DeltaInterpolateTo(0, 10, 1, 50));
		Assert.Equal(3f, Maths.DeltaInterpolateTo(3, 10, 0, 5));
		// The result is signed: from 350 to 10 is +20 across 0, and the reverse is -20.
		Assert.Equal(20f, Maths.GetShortestAngleBetween(350, 10));
		Assert.Equal(-20f, Maths.GetShortestAngleBetween(10, 350));
		// The third argument checks equality to 3 decimal places, since the angle comes out of a
		// float calculation.
		Assert.Equal(270f, Maths.GetAngleZFromDir(new Vector3(0, -1, 0)), 3);
		Assert.Equal(90f, Maths.GetAngleYFromDir(new Vector3(0, 0, 1)), 3);
		// 3.27 is 0.23 from 3.5 and 0.27 from 3.0, so it rounds to 3.5.
		Assert.Equal(3.5f, Maths.Round(3.27f, 0.5f));
		// These two cases put the tolerance somewhere above 0.05 and below 0.2.
		Assert.True(Maths.Approximately(1, 1.05f));
		Assert.False(Maths.Approximately(1, 1.2f));
		// Many draws check that RandomInt(3) stays within 0 to 2.
		for (int i = 0; i < 100; ++i)
			Assert.InRange(Maths.RandomInt(3), 0, 2);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void PlayerPrefsXKeepsArraysAndDefaults()
	{
		Assert.True(PlayerPrefsX.SetIntArray("ints", new[] { 1, 2, 3 }));
		Assert.Equal(new[] { 1, 2, 3 }, PlayerPrefsX.GetIntArray("ints"));
		// The ints are kept as one string joined by '|'.
		Assert.Equal("1|2|3", PlayerPrefs.GetString("ints"));
		PlayerPrefsX.SetFloatArray("floats", new[] { 0.5f, -2f });
		Assert.Equal(new[] { 0.5f, -2f }, PlayerPrefsX.GetFloatArray("floats"));
		PlayerPrefsX.SetVector3("pos", new Vector3(1, 2, 3));
		Assert.Equal(3f, PlayerPrefsX.GetVector3("pos").z);
		PlayerPrefsX.SetStringArray("words", new[] { "a", "b c" });
		Assert.Equal(new[] { "a", "b c" }, PlayerPrefsX.GetStringArray("words"));

		Array bools = new Array();
		bools.Add(true);
		bools.Add(false);
		PlayerPrefsX.SetBooleans("bools", bools);
		Assert.Equal("True,False", PlayerPrefsX.GetBooleans("bools").ToString());
		Array ints = new Array();
		ints.Add(4);
		ints.Add(5);
		PlayerPrefsX.SetInts("list", ints);
		Assert.Equal(5, PlayerPrefsX.GetInts("list")[1]);
		PlayerPrefsX.SetFloats("flist", ints);
		Assert.Equal(4f, PlayerPrefsX.GetFloats("flist")[0]);
		PlayerPrefsX.SetStrings("slist", ints);
		Assert.Equal("4", PlayerPrefsX.GetStrings("slist")[0]);

		// A missing key gives the defaults; an empty array deletes the key.
		Assert.Equal(new[] { 7, 7 }, PlayerPrefsX.GetIntArray("none", 7, 2));
		Assert.Equal(new[] { "x" }, PlayerPrefsX.GetStringArray("none", "x", 1));
		Assert.Empty(PlayerPrefsX.GetFloatArray("none"));
		Assert.Equal(Vector3.zero.x, PlayerPrefsX.GetVector3("none").x);
		Assert.False(PlayerPrefsX.GetBoolean("none"));
		PlayerPrefsX.SetIntArray("ints", new int[0]);
		Assert.False(PlayerPrefsX.HasKey("ints"));
		PlayerPrefsX.SetInts("list", new Array());
		Assert.Equal(0, PlayerPrefsX.GetInts("list").length);
	}

	//-----------------------------------------------------------------
	[Fact]
	public void RandomHatGivesEachValueOnceUntilRefilled()
	{
		// An empty hat gives null instead of throwing.
		RandomHat hat = (RandomHat)ScriptableObject.CreateInstance(typeof(RandomHat));
		Assert.Null(hat.GetRandomValue());
		for (int i = 0; i < 5; ++i)
			hat.AddValue(i);
		HashSet<object> drawn = new HashSet<object>();
		for (int i = 0; i < 5; ++i)
			Assert.True(drawn.Add(hat.GetRandomValue()));
		Assert.True(hat.IsEmpty());
		// With auto-refill on, drawing from the empty hat refills all five values and takes one,
		// leaving 4.
		Assert.NotNull(hat.GetRandomValue());
		Assert.Equal(4, hat.m_HatValues.length);

		// After Reset with auto-refill off, five draws empty the hat and the sixth gives null.
		hat.m_bAutoRefills = false;
		hat.Reset();
		for (int i = 0; i < 5; ++i)
			hat.GetRandomValue();
		Assert.Null(hat.GetRandomValue());
	}

	//-----------------------------------------------------------------
	[Fact]
	public void SequentialArrayWraps()
	{
		SequentialArray values = (SequentialArray)ScriptableObject.CreateInstance(typeof(SequentialArray));
		values.AddValue("a");
		values.AddValue("b");
		Assert.Equal(new object[] { "a", "b", "a" }, new[] { values.GetValue(), values.GetValue(), values.GetValue() });
	}

	//-----------------------------------------------------------------
	[Fact]
	public void ResourceHashCountsUsers()
	{
		Material material = new Material(null);
		Texture texture = new Texture();
		// Removing a material that was never added leaves its count at 0. The texture, added once
		// and removed twice, goes to -1.
		ResourceHash.RemoveMaterial(material);
		Assert.Equal(0, ResourceHash.GetMaterialCount(material));
		ResourceHash.AddMaterial(material);
		ResourceHash.AddMaterial(material);
		ResourceHash.RemoveMaterial(material);
		Assert.Equal(1, ResourceHash.GetMaterialCount(material));
		ResourceHash.AddTexture(texture);
		ResourceHash.RemoveTexture(texture);
		ResourceHash.RemoveTexture(texture);
		Assert.Equal(-1, ResourceHash.GetTextureCount(texture));
	}

	//-----------------------------------------------------------------
	[Fact]
	public void BarrelCentresItsWheelsAndSides()
	{
		Barrel barrel = Add<Barrel>("Barrel");
		GameObject[] wheels = new GameObject[7];
		for (int i = 0; i < 7; ++i)
		{
			wheels[i] = new GameObject("Wheel" + (i + 1));
			// The wheels start at x = 2, 0, -2 and onward, so the later assertion shows
			// SetNbWheels moved them.
			wheels[i].transform.localPosition = new Vector3(2 - i * 2, 0, 0);
		}
		barrel.m_Wheel1 = wheels[0]; barrel.m_Wheel2 = wheels[1]; barrel.m_Wheel3 = wheels[2]; barrel.m_Wheel4 = wheels[3];
		barrel.m_Wheel5 = wheels[4]; barrel.m_Wheel6 = wheels[5]; barrel.m_Wheel7 = wheels[6];
		barrel.m_LeftSide = new GameObject("LeftSide");
		barrel.m_LeftSide.transform.localPosition = new Vector3(3, 0, 0);
		barrel.m_RightSide = new GameObject("RightSide");
		barrel.m_RightSide.transform.localPosition = new Vector3(-3, 0, 0);
		barrel.m_LeftWall = new GameObject("LeftWall");
		barrel.m_LeftWall.transform.localPosition = new Vector3(4, 0, 0);
		barrel.m_RightWall = new GameObject("RightWall");
		barrel.m_RightWall.transform.localPosition = new Vector3(-4, 0, 0);
		barrel.m_fWheelSpacing = 2;
		Host.RunFrame(0.02f);

		// Five wheels spaced 2 apart and centred on 0 sit at 4, 2, 0, -2 and -4, and wheels six
		// and seven are turned off. The sides move to ±5 and the walls to ±6, out from the outer
		// wheels at ±4.
		barrel.SetNbWheels(5);
		// [..5] keeps only the first five positions, which are the wheels in use.
		Assert.Equal(new[] { 4f, 2f, 0f, -2f, -4f }, System.Array.ConvertAll(wheels, wheel => wheel.transform.localPosition.x)[..5]);
		Assert.True(wheels[4].active);
		Assert.False(wheels[5].active);
		Assert.Equal(new[] { 5f, -5f, 6f, -6f }, new[] { barrel.m_LeftSide.transform.localPosition.x, barrel.m_RightSide.transform.localPosition.x, barrel.m_LeftWall.transform.localPosition.x, barrel.m_RightWall.transform.localPosition.x });
	}

	//-----------------------------------------------------------------
	[Fact]
	public void PlayerInfoIsSavedAndLoadedBack()
	{
		PlayerInfo info = PlayerInfo.GetInstance();
		// With PlayerPrefs cleared, loading gives music and sound on and the hint not yet seen.
		info.LoadPlayerInfo();
		Assert.True(info.m_bMusic && info.m_bSound);
		Assert.False(info.m_bSeenOperatorHint);

		info.m_bMusic = false;
		info.m_bSeenOperatorHint = true;
		info.m_Series9Scores.Add(12);
		info.m_Series9Scores.Add(7);
		info.SavePlayerInfo();
		info.m_bMusic = true;
		// The list is replaced before loading so that the "12,7" asserted below has to come from
		// the saved data.
		info.m_Series9Scores = new Array();
		info.LoadPlayerInfo();

		Assert.Same(info, PlayerInfo.GetInstance());
		Assert.False(info.m_bMusic);
		Assert.True(info.m_bSound);
		Assert.True(info.m_bSeenOperatorHint);
		Assert.Equal("12,7", info.m_Series9Scores.ToString());
		// A score list that was never filled loads empty.
		Assert.Equal(0, info.m_Normal0Scores.length);
	}

	//-----------------------------------------------------------------
	static WWW Wait(WWW www)
	{
		// Polls for up to about five seconds, 500 × 10 ms. It returns the request whether or not
		// it finished, so a timeout shows up as a failed assertion.
		for (int i = 0; i < 500 && !www.isDone; ++i)
			Thread.Sleep(10);
		return www;
	}

	[Fact]
	public void HighscoresArePostedAndListedByModeAndDifficulty()
	{
		// The server is disposed when the block ends, before the unreachable request below.
		using (HighscoreServer server = new HighscoreServer())
		{
			HSController controller = Add<HSController>("HS");
			controller.m_szURL = server.m_szURL;
			controller.postScore("Ann Lee", 12, 1, 0);
			Assert.Null(Wait(controller.m_www).error);
			controller.postScore("Bob", 20, 1, 0);
			Wait(controller.m_www);
			controller.postScore("Cid", 30, 3, 0);
			Wait(controller.m_www);
			controller.postScore("Dan", 40, 1, 2);
			Wait(controller.m_www);

			controller.getScores(1, 0, 0);
			// Only scores posted with 1 and 0 as their last two arguments are listed. Each entry
			// is name~score, highest first, and the posts of 30 and 40 are left out.
			Assert.Equal("Bob~20~Ann Lee~12", Wait(controller.m_www).text);
			controller.getScores(5, 0, 3);
			// When no score matches the arguments, the response text is empty.
			Assert.Equal(string.Empty, Wait(controller.m_www).text);
		}

		HSController offline = Add<HSController>("Offline");
		// Nothing answers at this address, so the request must end with an error message.
		offline.m_szURL = "http://127.0.0.1:1/";
		offline.getScores(1, 0, 0);
		Assert.False(string.IsNullOrEmpty(Wait(offline.m_www).error));
	}
}
