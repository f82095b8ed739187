using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using Xunit;

public class CameraTests : Kit {
	public CameraTests() => Scenes(3, () => {
		var rig = new GameObject("rig");
		rig.AddComponent<SimpleMouseRotator>().enabled = false;
		var camera = MainCamera();
		camera.transform.parent = rig.transform;
		camera.AddComponent<CamScript>();
	});

	static Camera Main => Camera.main;

	static float Round(float value) => System.MathF.Round(value, 3);

	[Fact]
	public void Letterbox_for_4_to_3_and_pillars_for_21_to_9() {
		// The expected rects fit a 16:9 target: 4:3 over 16:9 is 0.75 of the height, centred at y
		// 0.125; 16:9 over 21:9 is 0.762 of the width, centred at x 0.119.
		Host.ScreenSize(1024, 768);
		var boxed = MainCamera().AddComponent<AspectRatio>();
		Host.Step();
		Host.ScreenSize(2520, 1080);
		// The first camera keeps its 4:3 letterbox after the resize, so its rect is expected to be
		// set once, not every frame.
		var pillared = new GameObject("wide").AddComponent<Camera>();
		pillared.gameObject.AddComponent<AspectRatio>();
		Host.Step();
		var r = boxed.GetComponent<Camera>().rect;
		Assert.Equal((0f, 0.125f, 1f, 0.75f), (r.x, r.y, r.width, r.height));
		r = pillared.rect;
		Assert.Equal((0.119f, 0f, 0.762f, 1f), (Round(r.x), r.y, Round(r.width), r.height));
	}

	[Fact]
	public void F8_flips_the_view_and_culling_is_inverted_only_while_rendering() {
		Host.Load(1);
		Press(KeyCode.F8);
		Assert.Equal(-1, PlayerPrefs.GetInt("CameraFlipped"));
		Assert.NotNull(Main.GetComponent<InvertCam>());
		Assert.True(Main.projectionMatrix[1, 1] < 0);
		Assert.True(Host.cullingInvertedWhileRendering);
		// Culling must be inverted only while rendering and put back afterwards.
		Assert.False(GL.invertCulling);
		Press(KeyCode.F8);
		Assert.Equal(1, PlayerPrefs.GetInt("CameraFlipped"));
		Assert.Null(Main.GetComponent<InvertCam>());
		Assert.True(Main.projectionMatrix[1, 1] > 0);
		Assert.False(Host.cullingInvertedWhileRendering);
	}

	[Fact]
	public void H_toggles_the_saved_projection_and_the_keypad_zooms_within_bounds() {
		Host.Load(1);
		Assert.True(Main.orthographic);
		Press(KeyCode.H);
		Assert.Equal(1, PlayerPrefs.GetInt("CamProjection"));
		Assert.False(Main.orthographic);
		Assert.True(Main.transform.parent.GetComponent<SimpleMouseRotator>().enabled);
		Press(KeyCode.H);
		Assert.Equal(-1, PlayerPrefs.GetInt("CamProjection"));
		Assert.True(Main.orthographic);
		Host.Hold(KeyCode.KeypadMinus);
		Host.Step(0.02f, 200);
		// Held for 200 frames each way, the size is expected to stop just under 13.5 when zooming
		// out and at 5 when zooming in.
		Assert.InRange(Main.orthographicSize, 13.4f, 13.49f);
		Host.Release(KeyCode.KeypadMinus);
		Host.Hold(KeyCode.KeypadPlus);
		Host.Step(0.02f, 200);
		Assert.InRange(Main.orthographicSize, 4.91f, 5f);
	}

	[Fact]
	public void Saved_settings_switch_off_occlusion_and_edges_but_the_menu_keeps_edges() {
		PlayerPrefs.SetInt("ScreenSpaceAmbientOcclusion", -1);
		PlayerPrefs.SetInt("ComicLook", -1);
		Host.Load(2);
		Host.Step();
		Assert.False(Main.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
		Assert.False(Main.GetComponent<EdgeDetection>().enabled);
		Host.Load(1);
		Host.Step();
		Assert.True(Main.GetComponent<EdgeDetection>().enabled);
	}
}
