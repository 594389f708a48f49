using System;
using System.IO;
using UnityEngine;
using VersionControl;
using Xunit;

public class ResourceUpdateTests
{
    [Fact]
    public void ChangedFileIsDownloadedOnceThenReadFromTheLocalCopy()
    {
        // A listed file that the start asks for after the resource check.
        const string sound = "Res/Sound/Ui_button.mp3";
        // Deleting the local copies makes the first start download the file.
        string localFolder = Path.Combine(Application.dataPath, "..", "ResControl");
        if (Directory.Exists(localFolder))
        {
            Directory.Delete(localFolder, true);
        }
        // The prefs (each file's MD5) are kept in a file, as the player keeps them.
        EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "ResourceUpdateTests-" + Guid.NewGuid() + ".json");
        try
        {
            StartAndLoad(sound);

            string local = ResManager.Instance.dataPath + sound;
            Assert.Equal("file://" + local, ResManager.Instance.GetRes(sound).url);
            // The downloaded copy matches the file served to the tests byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "ResControl", sound)), File.ReadAllBytes(local));
            Assert.False(VersionManager.Instance.IsFileNeedUpdate(sound));
            DateTime saved = File.GetLastWriteTimeUtc(local);

            // With the file dropped from the cache, the next load must come from the local copy.
            // The unchanged write time shows nothing was written again.
            ResManager.Instance.RemoveRes(new[] { sound });
            ResLoader again = null;
            ResManager.Instance.GetRes(sound, loader => again = loader);
            // Polls for up to 10 seconds.
            for (float t = 0; t < 10 && again == null; t += 0.1f)
            {
                GameHost.Wait(0.1f);
            }

            Assert.Equal("file://" + local, again.www.url);
            Assert.Equal(saved, File.GetLastWriteTimeUtc(local));

            // The end of the run writes the prefs; the second start reads them from their file: the file is not
            // downloaded again.
            PlayerPrefs.Save();
            StartAndLoad(sound);
            Assert.Equal("file://" + local, ResManager.Instance.GetRes(sound).url);
            Assert.Equal(saved, File.GetLastWriteTimeUtc(local));
        }
        finally
        {
            // The prefs file is removed and the path reset even if an assertion fails, so later
            // tests use the default prefs.
            File.Delete(EngineHost.PrefsPath);
            EngineHost.PrefsPath = null;
        }
    }

    static void StartAndLoad(string sound)
    {
        ResManager.Instance.RemoveRes(new[] { sound });
        TestGame.Start();
        // Polls for up to 10 seconds until the file is loaded.
        for (float t = 0; t < 10 && !ResManager.Instance.ContainsRes(sound); t += 0.1f)
        {
            GameHost.Wait(0.1f);
        }
    }
}
