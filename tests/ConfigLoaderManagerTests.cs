/*
 * Loads four small config tables once for the whole class, since xUnit makes one Loaded fixture
 * and hands it to each test's constructor. The tests then check the manager's lookups: rows found
 * by id, misses that give null or an empty string, and the bad-word check and filter. Tests in the
 * Engine collection are not run in parallel with one another.
 */
using System;
using System.IO;
using System.Threading;
using Google.Protobuf;
using UFramework;
using UnityEngine;
using Xunit;

// Config lookups as the game makes them: tables built here are written as protobuf bytes into a
// bundle folder that stands in for the shipped config bundle, loaded by ConfigLoaderManager through
// AssetBundleManager and each loader's own parse, frame by frame, and then looked up.
[Collection("Engine")]
public class ConfigLoaderManagerTests : IClassFixture<ConfigLoaderManagerTests.Loaded>
{
    public class Loaded : ConfigTables
    {
        /// <summary>
        /// Each table is paired with the resName of its loader.
        /// </summary>
        public Loaded()
            : base(new Table<CFG_Language_Loader>(CFG_Language_Loader.resName, Language()),
                new Table<CFG_ServerUrl_Loader>(CFG_ServerUrl_Loader.resName, ServerUrl()),
                new Table<CFG_OtherItem_Loader>(CFG_OtherItem_Loader.resName, OtherItem()),
                new Table<CFG_MaskWord_Loader>(CFG_MaskWord_Loader.resName, MaskWord()))
        {
        }
    }

    static CFG_Language_ARRAY Language()
    {
        CFG_Language_ARRAY table = new CFG_Language_ARRAY();
        table.Items.Add(new CFG_Language { ID = 11400033, Text = "服务器维护中" });
        table.Items.Add(new CFG_Language { ID = 11200054, Text = "攻击" });
        table.Items.Add(new CFG_Language { ID = 11201005, Text = "弓手" });
        table.Items.Add(new CFG_Language { ID = 12000002, Text = "斧" });
        return table;
    }

    static CFG_ServerUrl_ARRAY ServerUrl()
    {
        CFG_ServerUrl_ARRAY table = new CFG_ServerUrl_ARRAY();
        // Row 0 has two login servers and two web servers, and the test reads the second of each;
        // row 1 has one web server, and no row has id 7, which gives null.
        CFG_ServerUrl row = new CFG_ServerUrl { ID = 0 };
        row.LoginServers.Add(new CFG_ServerUrl.Types.LoginServer { Ip = "0.0.0.0", Port = 1 });
        row.LoginServers.Add(new CFG_ServerUrl.Types.LoginServer { Ip = "127.0.0.1", Port = 8701 });
        row.WebServers.Add(new CFG_ServerUrl.Types.WebServer { Url = "unused/" });
        row.WebServers.Add(new CFG_ServerUrl.Types.WebServer { Url = "http://127.0.0.1:8700/" });
        table.Items.Add(row);
        CFG_ServerUrl other = new CFG_ServerUrl { ID = 1 };
        other.WebServers.Add(new CFG_ServerUrl.Types.WebServer { Url = "other/" });
        table.Items.Add(other);
        return table;
    }

    static CFG_OtherItem_ARRAY OtherItem()
    {
        CFG_OtherItem_ARRAY table = new CFG_OtherItem_ARRAY();
        // Ids are currency values that GetOtherItem finds within the Currency reward type; Wood
        // has no row and gives null.
        table.Items.Add(new CFG_OtherItem { Id = (int)eCurrencyType.SpiritOfJade, ItemName = 11400070, ResIcon = "icon_jade" });
        table.Items.Add(new CFG_OtherItem { Id = (int)eCurrencyType.Copper, ItemName = 11400071, ResIcon = "icon_copper" });
        return table;
    }

    static CFG_MaskWord_ARRAY MaskWord()
    {
        CFG_MaskWord_ARRAY table = new CFG_MaskWord_ARRAY();
        // bad lies inside badword, so the filter's result shows which of the two matches it takes.
        table.Items.Add(new CFG_MaskWord { Id = 1, Word = "bad" });
        table.Items.Add(new CFG_MaskWord { Id = 2, Word = "badword" });
        table.Items.Add(new CFG_MaskWord { Id = 3, Word = "坏蛋" });
        return table;
    }

    readonly ConfigLoaderManager m_manager;

    public ConfigLoaderManagerTests(Loaded loaded)
    {
        // Every test uses the one manager that the shared fixture loaded.
        m_manager = loaded.Manager;
    }

    [Fact]
    public void ServerUrlRowGivesTheLoginAndWebServersTheLoginReads()
    {
        CFG_ServerUrl row = m_manager.GetServerUrlConfig(0);
        Assert.Equal("127.0.0.1", row.LoginServers[1].Ip);
        Assert.Equal(8701, row.LoginServers[1].Port);
        Assert.Equal("http://127.0.0.1:8700/", row.WebServers[1].Url);
        Assert.Equal("other/", m_manager.GetServerUrlConfig(1).WebServers[0].Url);
        Assert.Null(m_manager.GetServerUrlConfig(7));
    }

    [Fact]
    public void LanguageLookupsGiveTheTextOfTheirRow()
    {
        Assert.Equal("服务器维护中", m_manager.GetLanguageConfig(11400033));
        // The attribute, job and item lookups turn their enum value into one of the row ids above;
        // for Axe the item sub-type and item type lookups both land on the same row, and an id
        // with no row gives an empty string.
        Assert.Equal("攻击", m_manager.GetLanguageAttrConfig((int)BaseAttrType.Atk));
        Assert.Equal("弓手", m_manager.GetLanguageJobConfig((int)eGeneralJobType.EmEGeneralJobTypeArcher));
        Assert.Equal("斧", m_manager.GetLanguageItemSubConfig((int)eItemSubType.EmItemSubTypeAxe));
        Assert.Equal("斧", m_manager.GetLanguageItemTypeConfig((int)eItemSubType.EmItemSubTypeAxe));
        Assert.Equal(string.Empty, m_manager.GetLanguageConfig(11499999));
    }

    [Fact]
    public void OtherItemIsFoundByItsIdWithinTheRewardType()
    {
        CFG_OtherItem jade = m_manager.GetOtherItem((int)eRewardType.Currency, (int)eCurrencyType.SpiritOfJade);
        Assert.Equal("icon_jade", jade.ResIcon);
        Assert.Equal(11400071, m_manager.GetOtherItem((int)eRewardType.Currency, (int)eCurrencyType.Copper).ItemName);
        Assert.Null(m_manager.GetOtherItem((int)eRewardType.Currency, (int)eCurrencyType.Wood));
    }

    [Fact]
    public void MaskWordsAreFoundAndStarredOut()
    {
        // Matching ignores case: BadWord is found though the table holds badword.
        Assert.True(m_manager.HasBadWord("a BadWord here"));
        Assert.True(m_manager.HasBadWord("你这个坏蛋"));
        Assert.False(m_manager.HasBadWord("a good name"));
        // In xbadwordy坏蛋zbad, badword is starred as seven characters rather than bad plus word, 坏蛋
        // as two and the last bad as three, giving x*******y**z***.
        Assert.Equal("x*******y**z***", m_manager.Filter("xbadwordy坏蛋zbad"));
        Assert.Equal("a good name", m_manager.Filter("a good name"));
    }
}
