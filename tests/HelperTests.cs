/*
 * Checks small runtime helpers, each in a fixture built on Scene. One car's rigidbody and the
 * input axes drive a speedometer and a truck display. Other fixtures cover camera switching, a
 * flash effect, a velocity overlay, renderer toggling and the ExtensionMethod helpers. Objects are
 * made with Make and wired by hand, then Host runs frames of a given length, so each timed value
 * can be traced by its numbers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpeedometerTests : Scene
{
    private readonly SpeedInfo speed;
    private readonly TruckUi ui;

    public SpeedometerTests()
    {
        // Both displays read speed from the rule's user car: a velocity of 3 along z times
        // speedFactor 10 gives the "30" both texts show.
        Make<CarParkGameRule>("Rule").userCar = Make<CarMachineCtrl>("Car");
        CarMachineCtrl car = CarParkGameRule.single.userCar;
        car.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 3);
        ui = car.ui = Make<TruckUi>("CarUi");
        ui.speedArrow = Make<RectTransform>("SpeedArrow");
        ui.engineArrow = Make<RectTransform>("EngineArrow");
        ui.speedText = Make<Text>("CarSpeed");
        ui.leftLightUI = Make<Image>("CarLeft");
        ui.RightLightUI = Make<Image>("CarRight");
        speed = Make<SpeedInfo>("Speedometer");
        speed.fillSlot = Make<Image>("Fill");
        speed.SpeedText = Make<Text>("Speed");
        speed.pointer = Make<RectTransform>("Pointer");
        // The pointer turns from 0 at an empty gauge to -100 at a full one, so a fill of 0.3 gives
        // -30, which reads back as 330.
        speed.pointerRotationLimit = new Vector2(0, -100);
        // The fill rises 1.5 per second and falls 0.3 per second toward its target.
        speed.fillSpeed = 1.5f;
        speed.backSpeed = 0.3f;
        speed.speedFactor = 10;
        speed.leftLight = Make<Image>("Left").gameObject;
        speed.RightLight = Make<Image>("Right").gameObject;
        Host.RunFrame();
    }

    [Fact]
    public void TheGaugeRisesAndFallsAtItsSpeedsAndShowsTheCarsSpeed()
    {
        speed.SetSpeed(7.456f);
        Assert.Equal(0.496f, speed.targetFillAmount, 5);
        // After 0.2 s the fill is 1.5 × 0.2 = 0.3; another 0.2 s would give 0.6 but stops at the
        // 0.496 target.
        Host.RunFrame(0.2f);
        Assert.Equal(0.3f, speed.fillSlot.fillAmount, 4);
        Assert.Equal(330f, speed.pointer.localEulerAngles.z, 2);
        Host.RunFrame(0.2f);
        Assert.Equal(0.496f, speed.fillSlot.fillAmount, 4);
        speed.SetSpeed(0);
        // At zero speed one second drops the fill by 0.3, from 0.496 to 0.196.
        Host.RunFrame(1f);
        Assert.Equal(0.196f, speed.fillSlot.fillAmount, 4);
        Assert.Equal("30", speed.SpeedText.text);
        Assert.Equal("30", ui.speedText.text);
        Assert.Equal(300f, ui.engineArrow.localEulerAngles.z, 2);
        // The truck's speed arrow copies the gauge pointer.
        Assert.Equal(speed.pointer.localEulerAngles.z, ui.speedArrow.localEulerAngles.z, 2);
    }

    [Fact]
    public void BelowTheMinimumTimeScaleTheGaugeDrainsOnUnscaledTime()
    {
        speed.SetSpeed(15);
        Host.RunFrame(1f);
        TimeManager.scale = 0.1f;
        Host.RunFrame(0.5f);
        Assert.Equal(0.25f, speed.fillSlot.fillAmount, 4);
    }

    [Theory]
    [InlineData(-0.5f, 0f, true, false)]
    [InlineData(0.5f, 0f, false, true)]
    [InlineData(0.05f, -0.5f, true, true)]
    [InlineData(0.05f, 0f, false, false)]
    public void IndicatorsFollowSteeringAndBraking(float horizontal, float vertical, bool left, bool right)
    {
        // A steer of -0.5 lights the left side and +0.5 the right, braking at -0.5 lights both,
        // and 0.05 lights neither.
        Host.SetAxis("Horizontal", horizontal);
        Host.SetAxis("Vertical", vertical);
        Host.RunFrame();
        Assert.Equal(new[] { left, right }, new[] { speed.leftLight.GetComponent<Image>().enabled, speed.RightLight.GetComponent<Image>().enabled });
        Assert.Equal(new[] { left, right }, new[] { ui.leftLightUI.enabled, ui.RightLightUI.enabled });
    }
}

public class CameraAndRenderTests : Scene
{
    [Fact]
    public void PressingCSwitchesToTheNextCameraAndWraps()
    {
        Camera[] cameras = Enumerable.Range(0, 3).Select(i => Make<Camera>("Camera" + i)).ToArray();
        foreach (Camera c in cameras)
        {
            c.gameObject.tag = "MainCamera";
            // All three are tagged MainCamera and only the first starts enabled.
            c.enabled = c == cameras[0];
        }
        Make<RMCCameraSwitcher>("Switcher");
        // Each C press enables the next camera, wrapping from the last to the first.
        foreach (int expected in new[] { 0, 1, 2, 0, 1 })
        {
            Host.RunFrame();
            Assert.Equal(new[] { expected }, Enumerable.Range(0, 3).Where(i => cameras[i].enabled));
            Host.PressKey(KeyCode.C);
        }
    }

    [Fact]
    public void AnEffectFlashesTowardTheCameraAndIsNotRestartedWhileFlashing()
    {
        Camera eye = Make<Camera>("Eye");
        eye.gameObject.tag = "MainCamera";
        eye.transform.position = new Vector3(10, 0, 0);
        CameraFlashEffect flash = Make<CameraFlashEffect>("Flash");
        Transform effect = new GameObject("Effect").transform;
        effect.localScale = Vector3.one;
        flash.effects = new[] { effect };
        flash.min = flash.max = 0.15f;
        // The effect starts at scale zero and within 0.25 s flashes at a scale between 1 and 9,
        // turned 90 degrees about y toward the camera at x = 10; 0.15 s later it is hidden again.
        Host.RunFrame();
        Assert.Equal(Vector3.zero, effect.localScale);
        Host.RunFor(0.25f);
        Assert.InRange(effect.localScale.x, 1f, 9f);
        Assert.Equal(90f, effect.eulerAngles.y, 1);
        Host.RunFor(0.15f);
        Assert.Equal(Vector3.zero, effect.localScale);
        Host.RunFor(0.1f);
        Assert.InRange(effect.localScale.x, 1f, 9f);
    }

    [Fact]
    public void TheOverlayShowsVelocityAndSpeed()
    {
        Make<RigidbodyInfoShow>("Body").GetComponent<Rigidbody>().velocity = new Vector3(3, 4, 0);
        Host.RunFrame();
        // (3, 4, 0) has length 5, shown after the vector in one label.
        Assert.Equal(new[] { "Velocity : (3.0, 4.0, 0.0) Speed :5" }, GUILayout.lastLabels);
    }

    [Fact]
    public void RenderersAreToggledAtAwakeOrStartAndListedFromActiveChildren()
    {
        GameObject root = new GameObject("Root");
        root.SetActive(false);
        MeshRenderer own = root.AddComponent<MeshRenderer>();
        MeshRenderer child = Make<MeshRenderer>("Child"), hidden = Make<MeshRenderer>("Hidden");
        child.transform.SetParent(root.transform);
        hidden.transform.SetParent(root.transform);
        hidden.gameObject.SetActive(false);
        ToggleRenderEnable toggle = root.AddComponent<ToggleRenderEnable>();
        toggle.targetRenderers.Add(own);
        toggle.initInAwake = true;
        // Activating root runs Awake, so initInAwake applies the default false flag to own.
        root.SetActive(true);
        Assert.False(own.enabled);
        // Rebuilds the list from root's own renderer and its active children, leaving out the
        // inactive one.
        toggle.GetRendererList();
        Assert.Equal(new Renderer[] { own, child }, toggle.targetRenderers);
        toggle.targetRendererEnableFlag = true;
        toggle.initInStart = true;
        // With initInStart, the first frame's Start applies the now true flag to every listed
        // renderer.
        Host.RunFrame();
        Assert.True(own.enabled && child.enabled);
    }
}

public class ExtensionMethodTests : Scene
{
    [Fact]
    public void HelpersGiveWhatTheirCommentsSay()
    {
        // FloatEqule accepts a 0.00005 difference; FloatEquleZero rejects 0.0002.
        Assert.True(ExtensionMethod.FloatEqule(1f, 1.00005f));
        Assert.False(ExtensionMethod.FloatEquleZero(0.0002f));
        // PcPlatform is false on LinuxPlayer and true on OSXWebPlayer; the platform is set back
        // afterwards.
        Assert.False(ExtensionMethod.PcPlatform);
        Application.platform = RuntimePlatform.OSXWebPlayer;
        Assert.True(ExtensionMethod.PcPlatform);
        Application.platform = RuntimePlatform.LinuxPlayer;
        // Angles map as 270 to -90, 360 to 0 and -181 to 179 by 180, and as -90 to 270 and 539 to
        // 179 by 360.
        Assert.Equal(new Vector3(-90, 0, 179), ExtensionMethod.RepeatVectorBy180(new Vector3(270, 360, -181)));
        Assert.Equal(new Vector3(270, 0, 179), ExtensionMethod.RepeatVectorBy360(new Vector3(-90, 360, 539)));
        Assert.Equal("02:03", ExtensionMethod.GetTimeTypeString(123));
        // Minutes are not wrapped (3723 s gives "62:03") unless longType adds hours; darkLeng sets
        // the digits after the seconds.
        Assert.Equal("62:03", ExtensionMethod.GetTimeTypeString(3723));
        Assert.Equal("01:02:03", ExtensionMethod.GetTimeTypeString(3723, longType: true));
        Assert.Equal("00:01.25", ExtensionMethod.GetTimeTypeString(1.25f, darkLeng: 2));
        // A long path keeps its first folder and last two folders and drops the file name; a short
        // one is returned unchanged.
        Assert.Equal("Assets/.../Scripts/Garage", ExtensionMethod.GetShortProjectPath("Assets/GameScripts/Levels/Parts/Scripts/Garage/Garage.cs"));
        Assert.Equal("Assets/Scripts/Garage.cs", ExtensionMethod.GetShortProjectPath("Assets/Scripts/Garage.cs"));
        // MoveTowards never overshoots (3.9 by 0.5 stops at 4), and a negative step moves away (3
        // toward 5 by -1 gives 2).
        Assert.Equal(new[] { 3.5f, 4f, 2f }, new[] { ExtensionMethod.MoveTowards(3, 4, 0.5f), ExtensionMethod.MoveTowards(3.9f, 4, 0.5f), ExtensionMethod.MoveTowards(3, 5, -1f) });
        Assert.Null(ExtensionMethod.Instantiate(null));
    }

    [Fact]
    public void ObjectHelpersDestroyCopySwapAndQuit()
    {
        GameObject a = new GameObject("A"), b = new GameObject("B");
        Transform ta = a.transform, tb = b.transform;
        ta.localPosition = Vector3.one;
        // The first swap puts tb at (1, 1, 1); the second, with false, puts ta back there.
        ExtensionMethod.SwapPosition(ref ta, ref tb);
        Assert.Equal(Vector3.one, tb.position);
        ExtensionMethod.SwapPosition(ref ta, ref tb, false);
        Assert.Equal(Vector3.one, ta.position);
        GameObject copy = (GameObject)ExtensionMethod.Instantiate(a);
        Assert.Equal("A(Clone)", copy.name);
        ExtensionMethod.DestroyObject(copy);
        // DestroyObject removes the object whether or not the application is playing.
        Application.isPlaying = false;
        ExtensionMethod.DestroyObject(a);
        Application.isPlaying = true;
        Assert.True(copy == null && a == null);
        bool quit = false;
        System.Action onQuit = () => quit = true;
        // Quit is observed through the quitting event, so the handler is removed again before the
        // check.
        Application.quitting += onQuit;
        ExtensionMethod.Quit();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
