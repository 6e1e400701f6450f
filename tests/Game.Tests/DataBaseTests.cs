using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Runs alone: it points the engine's resource folder elsewhere and captures the console (Debug's output).
[CollectionDefinition("Resources", DisableParallelization = true)]
public class ResourcesCollection { }

// DataBase loads the design tables in Awake, as MainScripts adds it.
[Collection("Resources")]
public class DataBaseTests
{
    static DataBase Load()
    {
        return new GameObject("SceneRoot").AddComponent<DataBase>();
    }

    // the data rows of a shipped table
    static int Rows(string table)
    {
        return File.ReadAllLines(Path.Combine(Resources.Folder, "TxtObjects", table + ".txt")).Skip(1).Count(l => l.Trim() != "");
    }

    [Fact]
    public void ShippedTablesFillTheDictionaries()
    {
        DataBase db = Load();
        Assert.Equal(Rows("base_staff"), db.staff.Count);
        Assert.Equal(Rows("assetbundleList"), db.assetBundle.Count);
        Assert.Equal(Rows("base_share"), db._share.Length);
        Assert.Equal(Rows("base_mail"), db.mailList.Count);
        Assert.Equal(Rows("base_typeemphasis"), db.typeemphasisList.Count);
        Assert.Equal(Rows("base_vip"), db.vip.Count);
        Assert.Equal("描述7", db.vip[7].m_description);

        // the templates' own list parsing accepts the shipped cells
        db.typeemphasis[1].countListHandle();
        Assert.NotEmpty(db.typeemphasis[1].popularizeList);
    }

    [Fact]
    public void RepeatedIdKeepsFirstRowAndMissingTableLeavesOnlyItsDictionaryEmpty()
    {
        string folder = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "TxtObjects"));
        // UTF-8 with a BOM, a blank line, an unmapped column; base_stafflvup is missing
        File.WriteAllText(Path.Combine(folder, "TxtObjects/base_staff.txt"), "id,name,extra\n1,首个,x\n\n1,second,y\n2,two,z\n", new System.Text.UTF8Encoding(true));
        File.WriteAllText(Path.Combine(folder, "TxtObjects/base_vip.txt"), "id,description\n1,v1\n");
        string saved = Resources.Folder;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Resources.Folder = folder;
        Console.SetOut(log);
        DataBase db;
        try
        {
            db = Load();
        }
        finally
        {
            Console.SetOut(console);
            Resources.Folder = saved;
            Directory.Delete(folder, true);
        }

        Assert.Equal(2, db.staff.Count);
        Assert.Equal("首个", db.staff[1].m_name);
        Assert.Contains("error:1", log.ToString());
        Assert.Empty(db.staffLvUp);
        Assert.Contains("staffAsset为空", log.ToString());
        Assert.Equal("v1", db.vip[1].m_description);
    }
}
