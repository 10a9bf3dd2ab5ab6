using System;
using System.IO;
using System.Threading;
using Google.Protobuf;
using UnityEngine;
using Xunit;

// A class fixture that loads config tables as the game does: tables built in a test are written as
// protobuf bytes into a bundle folder that stands in for the shipped config bundle, then loaded by
// ConfigLoaderManager through AssetBundleManager and each loader's own parse, frame by frame.
public abstract class ConfigTables : IDisposable
{
    public abstract class Table
    {
        public string Name;
        public IMessage Rows;
        public abstract ConfigLoader Load(ConfigLoaderManager manager);
    }

    public class Table<TLoader> : Table where TLoader : ConfigLoader, new()
    {
        public Table(string name, IMessage rows)
        {
            Name = name;
            Rows = rows;
        }

        public override ConfigLoader Load(ConfigLoaderManager manager)
        {
            return manager.LoadConfig<TLoader>(Name);
        }
    }

    public ConfigLoaderManager Manager;
    readonly string m_root;

    protected ConfigTables(params Table[] tables)
    {
        KernelManager kernels = new KernelManager();
        AssetBundleManager assets = kernels.AddKernel<AssetBundleManager>();
        AssetBundleInitializeOperation init = assets.Initialize();
        RunUntil(() => !init.keepWaiting);

        m_root = Path.Combine(Path.GetTempPath(), GetType().FullName + "-" + Guid.NewGuid().ToString("N"));
        string folder = Path.Combine(m_root, "config");
        Directory.CreateDirectory(folder);
        foreach (Table table in tables)
            File.WriteAllBytes(Path.Combine(folder, table.Name + ".bytes"), table.Rows.ToByteArray());
        WWW www = new WWW(folder);
        RunUntil(() => www.isDone);
        assets.m_LoadedAssetBundles["config"] = new LoadedAssetBundle(www.assetBundle);

        Manager = kernels.AddKernel<ConfigLoaderManager>();
        foreach (Table table in tables)
        {
            ConfigLoader loader = table.Load(Manager);
            Assert.True(loader.keepWaiting);
            RunUntil(() => !loader.keepWaiting);
        }
    }

    public void Dispose()
    {
        Directory.Delete(m_root, true);
    }

    // Files are read on background tasks, so frames are run until done or five seconds pass.
    static void RunUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done() && DateTime.Now < end)
        {
            Application.RunFrame(0.02f);
            Thread.Sleep(1);
        }
        Assert.True(done());
    }
}
