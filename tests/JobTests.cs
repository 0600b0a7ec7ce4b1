/*
 * Drives the bed configurator through App.Do commands and reads the loaded scene's objects to
 * check what a user would see. Each command names a button handler or a pointer gesture ("click",
 * "drag", "pinch", "scroll", "type"), and the helpers below look objects up by name in
 * SceneManager.objects. The constructor gives each test a fresh data folder and launches the app
 * there, so saved state such as the first-launch flag starts empty. Tests that relaunch or share
 * output depend on that folder and on Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, each launching the example host's app in a new data folder
/// and acting as a user does. Engine state is static, so the tests of this one class run in turn.
/// </summary>
public class JobTests {
    /// <summary>
    /// A new temporary folder is created per test instance, so files written by one test are never
    /// seen by another.
    /// </summary>
    public JobTests() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        App.Launch();
    }

    /// <summary>
    /// First throws when no object has the name, so a missing or renamed object fails the test
    /// instead of returning null.
    /// </summary>
    private static GameObject Get(string name) => SceneManager.objects.First(o => o.name == name);
    private static bool Shown(string name) => Get(name).activeInHierarchy;
    private static Transform Pose(string name) => Get(name).transform;
    private static Material[] Materials(string name) => Get(name).GetComponent<Renderer>().materials;
    private static string Trigger(string name) => Get(name).GetComponent<Animator>().trigger;

    [Fact]
    public void ChangeCameraMakesTheOtherCameraTheOnlyActiveOneWithThePoseOfTheOneSwitchedOff() {
        // The app starts on the outline camera. Each pass drags first so the two poses differ,
        // then switches. The first pass expects the main camera and the second the outline camera
        // again. The new camera must take the old one's position and angles, and the bed's
        // Interactable must follow it.
        ApplicationSet set = Get("Application").GetComponent<ApplicationSet>();
        Camera outline = Get("Outline Camera").GetComponent<Camera>(), main = Get("Main Camera").GetComponent<Camera>();
        Assert.Same(outline, set.activeCamera);
        foreach (Camera camera in new[] { main, outline }) {
            App.Do("drag 400 300 500 350");
            App.Do("ChangeCamera");
            Assert.Same(camera, Camera.main);
            Assert.False(Shown((camera == main ? outline : main).gameObject.name));
            Assert.Equal(main.transform.position, outline.transform.position);
            Assert.Equal(main.transform.eulerAngles, outline.transform.eulerAngles);
            Assert.Same(camera, set.activeCamera);
            Assert.Same(camera, Get("Bed").GetComponent<Interactable>().cam);
        }
    }

    [Fact]
    public void PillowsShowAndHideTogether() {
        // The pillows start hidden, so the first toggle shows both.
        App.Do("ChangePillowsVisibility");
        Assert.True(Shown("Pillow 1") && Shown("Pillow 2"));
        App.Do("ChangePillowsVisibility");
        Assert.False(Shown("Pillow 1") || Shown("Pillow 2"));
    }

    [Fact]
    public void EachModelShowsOnlyItsBedAndNamesIt() {
        // "Anry" is the starting model. Choosing each model must leave exactly that bed shown.
        Assert.Equal("Anry", BedsChanger.bedType.name);
        foreach (string bed in App.Beds) {
            App.Do(bed + "Set");
            Assert.Equal(new[] { bed }, App.Beds.Where(Shown));
            Assert.Equal(bed, BedsChanger.bedType.name);
        }
    }

    [Fact]
    public void SideGuardsFlipAndShowingOneHidesTheOther() {
        // Each guard button flips its own guard. Showing one guard hides the other, so the third
        // press brings the stationary guard back and the fourth hides everything.
        App.Do("ShowHideStacionarnBort");
        Assert.True(Shown("Stationary guard"));
        App.Do("ShowHideRemovableBort");
        Assert.True(Shown("Removable guard"));
        Assert.False(Shown("Stationary guard"));
        App.Do("ShowHideStacionarnBort");
        Assert.False(Shown("Removable guard"));
        App.Do("ShowHideStacionarnBort");
        Assert.False(Shown("Stationary guard") || Shown("Removable guard"));
    }

    [Fact]
    public void DrawerSetsAreExclusiveAndEachKeepsItsOwnOpenState() {
        // With no drawer set shown, playing the animation sets no trigger. Each set then keeps its
        // own open state: the double set goes show, then hide, while the single set stays at show.
        // After the double set is hidden again, playing changes neither.
        App.Do("PlayBoxesAnimation");
        Assert.Null(Trigger("Double drawers") ?? Trigger("Single drawer"));
        App.Do("ShowHideDoubleBoxes");
        App.Do("PlayBoxesAnimation");
        Assert.Equal("show", Trigger("Double drawers"));
        App.Do("ShowHideOneBox");
        Assert.False(Shown("Double drawers"));
        App.Do("PlayBoxesAnimation");
        Assert.Equal("show", Trigger("Single drawer"));
        App.Do("ShowHideDoubleBoxes");
        Assert.False(Shown("Single drawer"));
        App.Do("PlayBoxesAnimation");
        Assert.Equal("hide", Trigger("Double drawers"));
        App.Do("ShowHideDoubleBoxes");
        App.Do("PlayBoxesAnimation");
        Assert.Equal("hide", Trigger("Double drawers"));
        Assert.Equal("show", Trigger("Single drawer"));
    }

    [Fact]
    public void BeddingFlips() {
        App.Do("ShowHidePostil");
        Assert.False(Shown("Sheet") || Shown("Blanket"));
        App.Do("ShowHidePostil");
        Assert.True(Shown("Sheet") && Shown("Blanket"));
    }

    [Fact]
    public void ClickTurnsThePartGreenAndThePartBeforeWhite() {
        // Screen point (400, 300) hits the frame and (400, 350) the headboard. Clicking the
        // selected part again turns it white, and a miss at (5, 5) changes no colour and keeps the
        // headboard as the last clicked part.
        App.Do("click 400 300");
        Assert.All(Materials("Frame"), m => Assert.Equal(Color.green, m.color));
        App.Do("click 400 350");
        Assert.Equal(Color.green, Materials("Headboard")[0].color);
        Assert.All(Materials("Frame"), m => Assert.Equal(Color.white, m.color));
        App.Do("click 400 350");
        Assert.Equal(Color.white, Materials("Headboard")[0].color);
        App.Do("click 5 5");
        Assert.Equal(Color.white, Materials("Headboard")[0].color);
        Assert.Same(Get("Headboard"), Coloring.currentClicked);
    }

    [Fact]
    public void PaletteColourFillsEverySlotOfTheSelectedPartOnly() {
        // With no part selected, a palette choice changes nothing. After the frame is selected,
        // both of its material slots become Oak while the headboard keeps its own material.
        App.Do("ChangeMaterial Oak");
        Assert.Equal(new[] { "Beech", "Walnut" }, Materials("Frame").Select(m => m.name));
        App.Do("click 400 300");
        App.Do("ChangeMaterial Oak");
        Assert.Equal(new[] { "Oak", "Oak" }, Materials("Frame").Select(m => m.name));
        Assert.Equal("Beech dark", Materials("Headboard")[0].name);
    }

    [Fact]
    public void EachPartGetsItsOutline() {
        // The outline copy must match the frame's position and scale. It must have 48 vertices and
        // 24 triangles and use the "Outline" material at the width checked here.
        GameObject outline = Get("Frame processed outline");
        Assert.Equal(Pose("Frame").position, outline.transform.position);
        Assert.Equal(Pose("Frame").localScale, outline.transform.localScale);
        Assert.Equal(48, outline.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Equal(24, outline.GetComponent<MeshFilter>().mesh.triangles.Length / 3);
        Material material = outline.GetComponent<MeshRenderer>().material;
        Assert.Equal("Outline", material.name);
        Assert.Equal(0.05f / 3, material.GetFloat("_Width"), 5);
    }

    [Fact]
    public void LightFollowsTheViewsYaw() {
        // A 200-pixel horizontal drag must turn the view 45 degrees. The light then takes pitch
        // 50, the camera's yaw and roll 0.
        App.Do("drag 400 300 600 300");
        Assert.Equal(45, Pose("Outline Camera").eulerAngles.y, 2);
        Assert.Equal(new Vector3(50, Pose("Outline Camera").eulerAngles.y, 0), Pose("Light").eulerAngles);
    }

    [Fact]
    public void HintsShowOnTheFirstLaunchOnlyAndTheButtonTogglesTheMenuHint() {
        // On the first launch the menu hint shows and the bunk scene shows its hints. Relaunching
        // in the same folder counts as a later launch: the menu hint starts hidden, the button
        // still toggles it, and the bunk hints stay hidden.
        Assert.True(Shown("Menu hint"));
        App.Do("ShowHideMenuHint");
        Assert.False(Shown("Menu hint"));
        App.Do("LoadBunkScene");
        Assert.True(Shown("Hint arrow") && Shown("Show menu hint"));
        App.Launch();
        Assert.False(Shown("Menu hint"));
        App.Do("ShowHideMenuHint");
        Assert.True(Shown("Menu hint"));
        App.Do("LoadBunkScene");
        Assert.False(Shown("Hint arrow") || Shown("Show menu hint"));
    }

    [Fact]
    public void DragOrbitsTheTargetAndPinchZoomsWithinLimitsButNotOverUI() {
        // An 800-pixel drag turns the camera 180 degrees, and the camera stays 10 units from the
        // point one unit up. Pinches change the field of view: 100 gives 55, and larger pinches
        // stop at 25 and 80. While the pointer is over UI, a drag must not turn the camera.
        App.Do("drag 0 300 800 300");
        Assert.Equal(180, Pose("Outline Camera").eulerAngles.y, 2);
        Assert.Equal(10, (Pose("Outline Camera").position - Vector3.up).magnitude, 3);
        App.Do("pinch 100");
        Assert.Equal(55, Camera.main.fieldOfView, 3);
        App.Do("pinch 800");
        Assert.Equal(25, Camera.main.fieldOfView);
        App.Do("pinch -700");
        App.Do("pinch -700");
        Assert.Equal(80, Camera.main.fieldOfView);
        EventSystem.current.pointerOverUI = true;
        App.Do("drag 0 300 400 300");
        Assert.Equal(180, Pose("Outline Camera").eulerAngles.y, 2);
    }

    [Fact]
    public void SaveWritesTheOrderPdfAndShowsWhereItIs() {
        // The file name holds the typed name with underscores, then the date and time with dashes.
        // The page text must hold the name, date, colours and bed type. In PDF content, " Do"
        // draws an XObject, so three matches mean three placed images.
        App.Do("MilaSet");
        App.Do("ShowHideCanvasFilaName");
        App.Do("type Ivan Petrov");
        App.Do("addImageWithPDF");
        string pdf = Directory.GetFiles(Application.persistentDataPath, "*.pdf").Single();
        Assert.Matches(@"/Ivan_Petrov_\d\d-\d\d-\d{4}_\d\d-\d\d\.pdf$", pdf);
        PdfReader reader = new PdfReader(pdf);
        // Page content streams are raw bytes, so Latin1 maps each byte to one char, and the text
        // literals in parentheses can then be matched.
        string page = string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(i => Encoding.Latin1.GetString(reader.GetPageContent(i))));
        Assert.Contains("(Ivan Petrov)", page);
        Assert.Contains("(Date: ", page);
        Assert.Contains("(Colors: Bee Wal )", page);
        Assert.Contains("(Bed type: Mila)", page);
        Assert.Equal(3, Regex.Matches(page, @" Do\b").Count);
        Assert.True(Shown("Saved to canvas"));
        Assert.EndsWith(pdf, Get("Saved to text").GetComponent<Text>().text);
    }

    [Fact]
    public void ShareSendsTheLastPdfAndTheOrderText() {
        App.Do("type Ivan");
        App.Do("addImageWithPDF");
        // Sharing writes to standard output, so the output is captured for the check and then
        // restored.
        TextWriter stdout = Console.Out;
        StringWriter shared = new StringWriter();
        Console.SetOut(shared);
        App.Do("Share");
        Console.SetOut(stdout);
        Assert.Contains("Заказ Ivan", shared.ToString());
        Assert.Contains(Directory.GetFiles(Application.persistentDataPath, "*.pdf").Single(), shared.ToString());
    }

    [Fact]
    public void PaletteStripMovesByTheDragAndStopsAtItsEnds() {
        // The strip moves by the scroll amount and stops at x = 840 and x = -160. Scrolling 200
        // reaches the upper end, and -1000 reaches the lower end.
        App.Do("scroll 200");
        Assert.Equal(840, Pose("Palette strip").position.x);
        App.Do("scroll 10");
        Assert.Equal(840, Pose("Palette strip").position.x);
        App.Do("scroll -1000");
        Assert.Equal(-160, Pose("Palette strip").position.x);
        App.Do("scroll -10");
        Assert.Equal(-160, Pose("Palette strip").position.x);
    }

    [Fact]
    public void PanelsOpenHideTheBottomPanelAndShowPanelBringsTheMainPanelBack() {
        // Opening a panel hides the main panel and triggers the bottom panel's hide animation. The
        // two colour panels replace each other. ShowPanel closes every side panel and shows the
        // main panel again. On the second opening, the colour panel does not show its hint again.
        App.Do("ShowBedsPanel");
        Assert.True(Shown("Beds panel"));
        Assert.False(Shown("Main panel"));
        Assert.Equal("hide", Trigger("Bottom panel"));
        App.Do("ShowSettingsPanel");
        Assert.True(Shown("Settings panel"));
        App.Do("ShowColorPanel");
        Assert.True(Shown("Color panel") && Shown("Change colors hint"));
        App.Do("ShowColor2Panel");
        Assert.True(Shown("Color 2 panel"));
        Assert.False(Shown("Color panel") || Shown("Change colors hint"));
        App.Do("ShowColorPanelButton");
        Assert.True(Shown("Color panel"));
        Assert.False(Shown("Color 2 panel"));
        App.Do("ShowPanel");
        Assert.True(Shown("Main panel"));
        Assert.Equal("show", Trigger("Main panel"));
        Assert.DoesNotContain(new[] { "Beds panel", "Settings panel", "Color panel", "Color 2 panel" }, Shown);
        App.Do("ShowColorPanel");
        Assert.False(Shown("Change colors hint"));
        App.Do("ShowHideGoToMenuPanel");
        Assert.True(Shown("Go to menu panel"));
        App.Do("ShowHideGoToMenuPanel");
        Assert.False(Shown("Go to menu panel"));
    }

    [Fact]
    public void SceneButtonsReplaceTheScene() {
        // Loading a scene removes the old scene's objects from the list. Returning to the menu
        // rebuilds the menu objects, including the hints manager.
        GameObject menuBed = Get("Bed");
        App.Do("LoadBunkScene");
        Assert.Equal("Bunk", SceneManager.activeScene);
        Assert.DoesNotContain(menuBed, SceneManager.objects);
        App.Do("LoadMenu");
        Assert.Equal("Menu", SceneManager.activeScene);
        Assert.NotNull(Get("Hints").GetComponent<HintsManager>());
    }
}
