using System;
using System.IO;
using System.Threading.Tasks;
using CR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SceneTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts in an empty, uniquely named
    /// scene.
    /// </summary>
    public SceneTests() => SceneManager.LoadScene(Guid.NewGuid().ToString());

    [Fact]
    public void ListenersTiedToAGameObjectStopWhenItIsDestroyed()
    {
        var key = Guid.NewGuid().ToString();
        var go = new GameObject();
        var calls = 0;
        // Two listeners tied to one object share a single trigger component, as the next line
        // checks.
        MessageCenter.AddListenerEvent(key, (data, sender) => calls++).UnRegisterWhenGameObjectDestroyed(go);
        MessageCenter.AddListenerEvent(key, (data, sender) => calls++).UnRegisterWhenGameObjectDestroyed(go);
        Assert.Single(go.GetComponentsInChildren<UnRegisterOnDestroyTrigger>());
        MessageCenter.SendNotice(key);
        Object.Destroy(go);
        MessageCenter.SendNotice(key);
        // Two calls from the first notice and none after the destroy.
        Assert.Equal(2, calls);
    }

    private static Seat MakeSeat(long id)
    {
        var seat = new GameObject("seat").AddComponent<Seat>();
        seat.id = id;
        return seat;
    }

    [Fact]
    public void SeatsRegisterOnTheirFirstFrameAndLeaveWhenDestroyed()
    {
        var scene = SceneManager.GetActiveScene();
        var first = MakeSeat(1);
        var second = MakeSeat(2);
        // Seats register on their first frame, not when they are added, so the lookup fails before
        // RunFrame.
        Assert.Null(SeatManager.Instance.GetSeat(scene, 1));
        Host.RunFrame(0.1f);
        Assert.Same(first, SeatManager.Instance.GetSeat(scene, 1));
        Assert.Equal(new long[] { 1, 2 }, SeatManager.Instance.GetSceneSeat(scene));

        var errors = new StringWriter();
        var standardError = Console.Error;
        // Error output is captured so the test can check the message for the duplicate id 1.
        Console.SetError(errors);
        MakeSeat(1);
        Host.RunFrame(0.1f);
        Console.SetError(standardError);
        Assert.Contains("重复的座位ID:1", errors.ToString());
        // The duplicate is refused and the first seat keeps the id.
        Assert.Same(first, SeatManager.Instance.GetSeat(scene, 1));

        Object.Destroy(second.gameObject);
        // Destroying a seat removes it at once, with no frame needed.
        Assert.Null(SeatManager.Instance.GetSeat(scene, 2));
        Assert.Equal(new long[] { 1 }, SeatManager.Instance.GetSceneSeat(scene));
        MakeSeat(2);
        // A new seat can take an id that has been freed.
        Host.RunFrame(0.1f);
        Assert.Equal(new long[] { 1, 2 }, SeatManager.Instance.GetSceneSeat(scene));
    }

    [Fact]
    public void CooldownCountsDownAndRefills()
    {
        using var cd = new CD(2);
        // A new CD starts in cooldown.
        Assert.True(cd.IsCD);
        cd.IsCD = false;
        Host.RunFrame(1);
        Host.RunFrame(1);
        Assert.False(cd.IsCD);
        // Setting IsCD to false starts the countdown; after two 1-second frames it is still false,
        // and the third frame refills time to 2 and sets IsCD again.
        Host.RunFrame(1);
        Assert.True(cd.IsCD);
        Assert.Equal(2, cd.time);
    }

    [Fact]
    public void LookAtCameraFacesAlongTheMainCamerasAxis()
    {
        var near = new GameObject().AddComponent<LookAtCamera>();
        var far = new GameObject().AddComponent<LookAtCamera>();
        near.transform.position = new Vector3(5, 0, 0);
        far.transform.position = new Vector3(0, 3, -20);
        Host.RunFrame(0.1f);
        // With no main camera, forward points along +z.
        Assert.Equal(1, near.transform.forward.z);

        // The MainCamera tag makes this the camera that LookAtCamera follows.
        var mainCamera = new GameObject { tag = "MainCamera" };
        mainCamera.AddComponent<Camera>();
        mainCamera.transform.forward = new Vector3(0.6f, 0, 0.8f);
        Host.RunFrame(0.1f);
        foreach (var looker in new[] { near, far })
        {
            // Both objects face opposite the camera's forward (0.6,0,0.8) wherever they are
            // placed, so they align with its axis rather than turning toward it.
            Assert.Equal(-0.6f, looker.transform.forward.x, 4);
            Assert.Equal(-0.8f, looker.transform.forward.z, 4);
        }
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectAcrossSceneLoads()
    {
        var kept = new GameObject();
        kept.AddComponent<DontDestroyOnLoad>();
        var dropped = new GameObject();
        // A frame runs first so DontDestroyOnLoad can take its object out of the scene before the
        // load.
        Host.RunFrame(0.1f);
        SceneManager.LoadScene("Next");
        // Compared with != null because these objects compare equal to null once destroyed.
        Assert.True(kept != null);
        Assert.True(dropped == null);
        // Destroyed by hand, since scene loads no longer remove it.
        Object.Destroy(kept);
    }

    [Fact]
    public void TransformHelpers()
    {
        var root = new GameObject("root");
        var a = new GameObject("a");
        a.transform.SetParent(root.transform);
        var hidden = new GameObject("hidden");
        hidden.transform.SetParent(root.transform);
        hidden.SetActive(false);
        var text = new GameObject("b").AddComponent<Text>();
        text.transform.SetParent(hidden.transform);
        // The path lookup reaches components under inactive objects.
        Assert.Same(text, root.transform.GetComponentByPath<Text>("hidden/b"));
        Assert.Null(root.transform.GetComponentByPath<Text>("a/b"));
        // Only the active child a is counted.
        Assert.Equal(1, root.transform.GetActiveChildCount());
        // Only x and z are used: the offset (3,4) gives 5.
        Assert.Equal(5, new Vector3(0, 5, 0).DistanceXZ(new Vector3(3, -7, 4)));
    }

    [Fact]
    public void SetTextSizeFollowsTheTextUpToMaxWidth()
    {
        var text = new GameObject().AddComponent<Text>();
        // By the stub's measure each character is 7 wide at size 14: "short" is 35 wide and 14
        // high, 40 characters are 280 wide, and 200 characters are 1400 wide, capped at 800 and
        // wrapped at 114 per line into 2 lines, 28 high.
        text.SetTextSize("short");
        Assert.Equal((100f, 100f), (text.rectTransform.sizeDelta.x, text.rectTransform.sizeDelta.y));
        text.SetTextSize(new string('m', 40));
        Assert.Equal((280f, 100f), (text.rectTransform.sizeDelta.x, text.rectTransform.sizeDelta.y));
        text.SetTextSize(new string('l', 200));
        Assert.Equal((800f, 28f), (text.rectTransform.sizeDelta.x, text.rectTransform.sizeDelta.y));

        var input = new GameObject().AddComponent<InputField>();
        var rect = input.GetComponent<RectTransform>();
        input.SetTextSize("short");
        Assert.Equal((35f, 14f), (rect.sizeDelta.x, rect.sizeDelta.y));
        input.SetTextSize(new string('l', 200));
        Assert.Equal((800f, 28f), (rect.sizeDelta.x, rect.sizeDelta.y));
    }

    [Fact]
    public async Task RebuildLayoutStacksTheChildrenAddedThisFrame()
    {
        var list = new GameObject("list").AddComponent<LayoutGroup>();
        foreach (var (height, active) in new[] { (30f, true), (20f, true), (50f, false) })
        {
            var row = new GameObject("row").AddComponent<Text>();
            row.rectTransform.sizeDelta = new Vector2(10, height);
            row.transform.SetParent(list.transform);
            row.gameObject.SetActive(active);
        }
        list.transform.RebuildLayout();
        // The height is polled rather than checked at once; the inactive 50-high row is left out,
        // giving 30 + 20.
        await Wait.Until(() => list.GetComponent<RectTransform>().sizeDelta.y == 50);
    }

    [Fact]
    public void RayCastReachesTheListenersOfRayCastEvent()
    {
        IRayCastObj target = new GameObject().AddComponent<NewBehaviourScript>();
        var hits = 0;
        target.RayCastEvent.AddListener(() => hits++);
        // Calling RayCast through the interface invokes RayCastEvent once.
        target.RayCast();
        Assert.Equal(1, hits);
    }

    [Fact]
    public void LocalFilePathMakesItsFoldersBesideTheDataFolder()
    {
        // AssetsFolder sits beside the data folder; both paths are normalized before the
        // comparison.
        Assert.Equal(Path.GetFullPath(Application.dataPath + "/../AssetsFolder/"), Path.GetFullPath(LocalFilePath.AssetsFolder));
        foreach (var folder in new[] { LocalFilePath.VideoFolder, LocalFilePath.ImageFolder, LocalFilePath.AudioFolder, LocalFilePath.EmojiFolder })
            Assert.True(Directory.Exists(LocalFilePath.AssetsFolder + folder));
    }
}
