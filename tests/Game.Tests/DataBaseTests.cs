using System;
using System.IO;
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

    [Fact]
    public void ShippedTablesFillTheDictionaries()
    {
        DataBase db = Load();
        Assert.Equal(3, db.staff.Count);
        Assert.Equal("bundle2", db.assetBundle["bundle2"].m_name);
        Assert.Equal(3, db.judges[3].m_lv);
        Assert.Equal(0.5f, db.teach[1].m_delay);
        Assert.Equal("description11", db.rank[1].m_description1);
        Assert.Equal(3, db.reward[3].m_Id);
        Assert.Equal(3, db._share.Length);
        Assert.Equal(3, db.mailList.Count);
        Assert.Equal(3, db.typeemphasisList.Count);
        Assert.Equal(new[] { 1, 2, 3 }, db.copycity_Type.Keys);
        Assert.Equal(7, db.vip.Count);
        Assert.Equal("描述7", db.vip[7].m_description);

        // the templates' own list parsing accepts the shipped cells
        db.typeemphasis[1].countListHandle();
        Assert.Equal(new[] { 1, 2, 3 }, db.typeemphasis[1].popularizeList);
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
