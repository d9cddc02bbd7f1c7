/*
 * Unit tests that drive EngineLoop frame by frame and check a Timer's elapsed-time results, its
 * loop, once, cooldown and extend checks, Data.Load on a streaming-assets folder, and the handlers
 * and error reports of RegisteredGameData.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TimerDataTests
{
    [Fact]
    public void Timer_StartPauseResumeStop_AndTheirGatedForms()
    {
        // Each test starts a new scene so clocks and loaded bundles from earlier tests do not leak
        // in.
        EngineLoop.NewScene();
        EngineLoop.RunFrame(1);
        Timer lTimer = new Timer();
        // With false the timer does not start, so the frame that follows adds nothing and it is
        // still stopped.
        lTimer.start(false);
        EngineLoop.RunFrame(1);
        Assert.False(lTimer.isRunning());
        lTimer.start();
        EngineLoop.RunFrame(2);
        lTimer.pause(false);
        // Two frames ran before pausing, so the expected result is 2.
        Assert.Equal(2, lTimer.pause());
        EngineLoop.RunFrame(5);
        // The five paused frames are not counted: resuming still reports 2, and three more frames
        // give 5 at the stop.
        Assert.Equal(2, lTimer.start(true));
        EngineLoop.RunFrame(3);
        Assert.Equal(5, lTimer.stop(false));
        Assert.Equal(0, lTimer.restart());
        EngineLoop.RunFrame(1);
        Assert.Equal(1, lTimer.elapsedTime);
        // After restart and one frame, stop(true) is expected to return 0 and leave the timer
        // stopped.
        Assert.Equal(0, lTimer.stop(true));
        Assert.False(lTimer.isRunning());
    }

    [Fact]
    public void Timer_LoopOnceCooldownAndExtend()
    {
        EngineLoop.NewScene();
        EngineLoop.RunFrame(1);
        Timer lLoop = new Timer(), lOnce = new Timer(), lCooldown = new Timer(), lExtend = new Timer();
        Assert.False(lLoop.loop(2) || lOnce.once(1) || lCooldown.cooldown(true, 2));
        Assert.True(lExtend.extend(true, 2));
        EngineLoop.RunFrame(1);
        Assert.False(lLoop.loop(2) || lCooldown.cooldown(false, 2));
        Assert.True(lOnce.once(1) && lExtend.extend(false, 2));
        EngineLoop.RunFrame(1.5f);
        // At 2.5 seconds the loop and the cooldown both reach their 2-second period.
        Assert.True(lLoop.loop(2) && lCooldown.cooldown(false, 2));
        // A second loop(2) in the same frame is expected to be false.
        Assert.False(lOnce.once(1) || lExtend.extend(false, 2) || lLoop.loop(2));
        Assert.True(lCooldown.cooldown(false, 2));
        EngineLoop.RunFrame(5);
        Assert.False(lOnce.once(1));
    }

    [Fact]
    public void DataLoad_HandsTheAssetAndId_NullWhenMissing_AndClosesTheBundleWhenForced()
    {
        EngineLoop.NewScene();
        // Points streaming assets at a fresh temp folder, so "texts" holds only hello.txt.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "texts"));
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "texts", "hello.txt"), "Hello");
        Object lAsset = null;
        string lId = null;
        ResourcesManager.GetResourceCallback lCallback = (a, i) => { lAsset = a; lId = i; };

        Data.Load("texts", "hello.txt", typeof(TextAsset), lCallback, "first");
        Assert.Equal("Hello", ((TextAsset)lAsset).text);
        Assert.Equal("first", lId);
        Data.Load("texts", "missing.txt", typeof(TextAsset), lCallback, "second");
        // A missing asset sets the callback's asset to null.
        Assert.Null(lAsset);
        // Without the last argument the bundle stays loaded after each call.
        Assert.Single(AssetBundle.GetAllLoadedAssetBundles());
        Data.Load("texts", "hello.txt", typeof(TextAsset), lCallback, "third", true);
        Assert.Equal("Hello", ((TextAsset)lAsset).text);
        Assert.Empty(AssetBundle.GetAllLoadedAssetBundles());
    }

    [Fact]
    public void RegisteredGameData_KeepsTheHandlers_AndReportsABadRegistration()
    {
        StringWriter lErrors = new StringWriter();
        // Redirects stderr so that the ASSERTFAIL reports from bad registrations can be read.
        System.Console.SetError(lErrors);
        int lLoaded = 0;
        bool lReset = false;
        RegisteredGameData lData = new RegisteredGameData("house", r => lLoaded = r.ReadInt32(), w => w.Write(42), () => lReset = true);
        MemoryStream lStream = new MemoryStream();
        // Writes 42 through the save handler, then rewinds so the load handler reads it back.
        lData.m_Save(new BinaryWriter(lStream));
        lStream.Position = 0;
        lData.m_Load(new BinaryReader(lStream));
        lData.m_Reset();
        Assert.Equal("house", lData.managerId);
        Assert.True(lLoaded == 42 && lReset);
        Assert.Equal("", lErrors.ToString());

        // Both an empty id and a null save handler are expected to report ASSERTFAIL.
        new RegisteredGameData("", r => { }, w => { }, () => { });
        Assert.Contains("ASSERTFAIL", lErrors.ToString());
        lErrors.GetStringBuilder().Clear();
        new RegisteredGameData("house", r => { }, null, () => { });
        Assert.Contains("ASSERTFAIL", lErrors.ToString());
    }
}
