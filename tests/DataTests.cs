// Config tables, labels and language, JSON and deep copy, through the game's own classes as the game reads and
// calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TinyJSON;
using UnityEngine;
using Xunit;

public class ConfigTableTests
{
    // Config tables: the encrypted tables read back as typed rows, and the game builds its shop from them
    [Fact]
    public void TablesReadBackAsTypedRowsThatTheShopIsBuiltFrom()
    {
        GameHarness.StartAfterGuide();
        cfg_Goods rice = GameConfig.Goods(1, 1);
        Assert.Equal(100001, rice.Gid);
        // This is an exact float comparison, so the table's text must parse to the same value as
        // 0.8f.
        Assert.Equal(0.8f, rice.TravelTimeFactorMin);
        Assert.Equal(new[] { 3, 3, 2, 2 }, rice.Direction);
        Assert.Equal(new[] { 2, 6, 12, 30, 50 }, GameConfig.Common().LottleProp);
        // An index past Goods_Num gives null, not an exception.
        Assert.Null(GameConfig.Goods(1, GameConfig.Goods_Num(1) + 1));

        List<ShopItem> shop = ShopModel.GetShopGoodsItem();
        Assert.Equal(GameConfig.Shop_Num(1), shop.Count);
        Assert.Equal(20, shop[0].Price);
        Assert.Equal(rice.DesName, shop[0].NameId);
        Assert.Empty(UnityHost.Errors);
    }

    // a plain CSV file: heads kept, quotes, tabs and line ends cleared from keys, blank lines skipped, a repeated key logged
    [Fact]
    public void CsvFileHelperReadsAPlainCsvFile()
    {
        GameHarness.Fresh();
        // The process id keeps parallel test runs from sharing a file; the file is deleted before
        // the asserts so that a failed assert leaves none behind.
        string path = Path.Combine(Path.GetTempPath(), "frog-plain-" + Environment.ProcessId + ".csv");
        // Two {index} sections. Section 1 has keys "1" (quotes cleared) and "2", with the blank
        // line between them skipped. In section 2 the tab is cleared from "\t1", so "1,8" repeats
        // key 1; the first row, 7, is kept and the repeat is the one logged error.
        File.WriteAllText(path, "{name},NameLb\r\n{index}1\r\n\"1\",1000001\r\n\r\n2,1000002\r\n{index}2\r\n\t1,7\r\n1,8\r\n");
        configItem item = CsvFileHelper.Read(path);
        File.Delete(path);

        Assert.Equal(Path.GetFileNameWithoutExtension(path), item.name);
        Assert.Equal(new[] { "{name}", "NameLb" }, item.configHead.name);
        Assert.Equal(new[] { "1", "1000001" }, item.dataItems[1].data["1"]);
        Assert.Equal(2, item.dataItems[1].data.Count);
        Assert.Equal(new[] { "1", "7" }, item.dataItems[2].data["1"]);
        Assert.Single(UnityHost.Errors);
    }

    // a cell that does not convert gives no row (ConvertListString2Type logs and gives null); a table with no file none
    [Fact]
    public void ABadCellOrAMissingTableGivesNoRow()
    {
        GameHarness.Fresh();
        // Init runs again in finally so that the Title table replaced here does not carry into
        // later tests.
        ConfigManager.Init();
        try
        {
            // The row "2,oops" has a cell that does not convert to a number, so only row 1 is
            // kept.
            string csv = DesHelper.Encode("{index}1\n1,1000001\n2,oops", DesHelper.ClientDesKey);
            typeof(ConfigManager).GetMethod("AddConfig", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { csv, "Title", true });
            Assert.Equal(1000001, GameConfig.Title(1, 1).NameLb);
            Assert.Null(GameConfig.Title(1, 2));
            Assert.Contains("Error oops", UnityHost.Errors[0]);

            Assert.Null(GameConfig.Mail(1, 1));
            Assert.Equal(0, GameConfig.Mail_Num(1));
            // The Mail error comes after the AddConfig error although Init ran first, so it is
            // logged when the table is looked up.
            Assert.Contains("load csv file error ! Mail", UnityHost.Errors[1]);
        }
        finally
        {
            ConfigManager.Init();
        }
    }
}

public class LanguageTests
{
    static UILabel GuideLabel()
    {
        return GameHarness.Find("UI Root/GuideUI/tabs/step0/dialog_root").GetComponent<UILabel>();
    }

    // Labels: texts take their parameters (texts or label ids); a new start shows the windows in the saved language
    [Fact]
    public void LabelsTakeParametersAndWindowsShowTheSavedLanguage()
    {
        GameHarness.Start();
        Assert.Equal("先給青蛙取個名字吧。", GuideLabel().text);
        Assert.Equal("抽一次需要5張抽獎券。", LanguageModel.GetLabel(28, "5"));
        Assert.Equal("肉肉沒帶便當就離家出走了……快給菲菲準備便當吧！", LanguageModel.GetLabel(89, 1, 2));

        // The saved language is read by the restart below; finally reloads FTZW so that later
        // tests see the default texts.
        GlobalMonoSingleton<AppSetting>.Instance.language = LanguageType.YW;
        GlobalMonoSingleton<AppSetting>.Instance.Save();
        try
        {
            GameHarness.Start(true);
            Assert.Equal("First give your frog a name.", GuideLabel().text);
            LocalizationLabel lb = GuideLabel().GetComponent<LocalizationLabel>();
            lb.SetID(85).GetComponent<LocalizationLabel>().RefreshParam("cake", "FeiFei");
            Assert.Equal("FeiFei ate the cake and looks happy!", GuideLabel().text);
            // Setting languageType alone changes what GetLabel answers, with no LoadLanguage.
            LanguageModel.languageType = LanguageType.FTZW;
            Assert.Equal("領取成功！", LanguageModel.GetLabel(124));
            Assert.Empty(UnityHost.Errors);
        }
        finally
        {
            LanguageModel.LoadLanguage(LanguageType.FTZW);
        }
    }

    // an unknown id, too few parameters or a language with no texts show the id; a label keeps its unformatted text
    [Fact]
    public void MissingTextsAndParametersShowTheId()
    {
        GameHarness.Start();
        Assert.Equal("err id:99999 not found!", LanguageModel.GetLabel(99999));
        // With too few parameters, the id is shown along with the given ones as p1, p2, and so on.
        Assert.Equal("err id:89 not found! p1:Kero", LanguageModel.GetLabel(89, "Kero"));
        LocalizationLabel lb = GuideLabel().GetComponent<LocalizationLabel>();
        lb.SetID(89).GetComponent<LocalizationLabel>().RefreshParam("Kero");
        Assert.Equal(LanguageModel.GetLabel(89), GuideLabel().text);
        try
        {
            LanguageModel.LoadLanguage(LanguageType.RW);
            // RW has no texts, so every id shows the error form.
            Assert.Equal("err id:28 not found!", LanguageModel.GetLabel(28));
        }
        finally
        {
            LanguageModel.LoadLanguage(LanguageType.FTZW);
        }
    }
}

public class JsonTests
{
    // the binary form that Parser.LoadBinary reads: the type byte, then the value (BinaryWriter's forms)
    static byte[] Bin(string json)
    {
        MemoryStream ms = new MemoryStream();
        Write(new BinaryWriter(ms), new Parser().Load(json));
        return ms.ToArray();
    }

    static void Write(BinaryWriter w, JsonNode n)
    {
        // The kind byte comes first, then the value; strings use BinaryWriter's length-prefixed
        // form.
        w.Write((byte)n.GetKind());
        switch (n.GetKind())
        {
            case JsonNode.Type.BOOL: w.Write((bool)n); break;
            case JsonNode.Type.INT: w.Write((int)n); break;
            case JsonNode.Type.STRING: w.Write((string)n); break;
            case JsonNode.Type.ARRAY:
                // Arrays and tables carry their item count before the items.
                w.Write7BitEncodedInt(n.Count);
                foreach (JsonNode item in (List<JsonNode>)n)
                    Write(w, item);
                break;
            case JsonNode.Type.TABLE:
                w.Write7BitEncodedInt(n.Count);
                foreach (KeyValuePair<string, JsonNode> pair in (Dictionary<string, JsonNode>)n)
                {
                    w.Write(pair.Key);
                    Write(w, pair.Value);
                }
                break;
        }
    }

    // JSON: an SDK answer parses to typed nodes and prints back; a request is built as xUtils builds it
    [Fact]
    public void JsonTextParsesToTypedNodesPrintsBackAndIsBuilt()
    {
        GameHarness.Fresh();
        string text = "{\"code\":200,\"orderId\":12345678901,\"rate\":0.5,\"ok\":true,\"msg\":\"a\\\"b\\n\",\"packets\":[{\"packetId\":0,\"packetNum\":100}]}";
        JsonObject obj = new JsonObject(text);
        Assert.True(obj["code"].IsInt());
        Assert.Equal(200, obj["code"].i);
        // 12345678901 is above int.MaxValue (2147483647), so it is no int but still reads as a
        // long and as a double.
        Assert.False(obj["orderId"].IsInt());
        Assert.Equal(12345678901L, obj["orderId"].L());
        Assert.Equal(12345678901.0, obj["orderId"].D());
        Assert.True(obj["code"].IsULong());
        Assert.Equal(200UL, obj["code"].AsULong());
        Assert.Equal(7UL, new JsonObject(JsonNode.NewUShort(7)).AsULong());
        Assert.Equal(0.5, obj["rate"].D());
        Assert.True(obj["ok"].B());
        Assert.Equal("a\"b\n", obj["msg"].Str());
        Assert.Equal(100, obj["packets"][0]["packetNum"].i);
        Assert.Null(obj["none"]);
        // Key order and escapes survive, so the compact print equals the input text.
        Assert.Equal(text, obj.print());
        Assert.Contains("\n    \"code\": 200,", obj.print(true));
        Assert.Equal(text, new JsonObject(obj.print(true)).print());

        JsonObject param = new JsonObject(JsonNode.Type.TABLE);
        param.AddField("id", "FROG100");
        param.AddField("pid", 7);
        JsonObject list = new JsonObject(JsonNode.Type.ARRAY);
        list.AddField(1.5f);
        list.AddField(true);
        param.AddField("list", list);
        Assert.Equal("{\"id\":\"FROG100\",\"pid\":7,\"list\":[1.5,true]}", param.print());
        Assert.Equal(3, param.keys.size);
        JsonObject copy = param.Copy();
        copy.AddField("sign", "x");
        copy.GetField("list").AddField(2);
        // Copy is deep: the key added to the copy and the item added to its nested list leave
        // param unchanged.
        Assert.Equal("{\"id\":\"FROG100\",\"pid\":7,\"list\":[1.5,true]}", param.print());
        Assert.Empty(UnityHost.Errors);
    }

    // binary data loads, and merges key by key (nested tables too) into a table; broken data changes nothing
    [Fact]
    public void BinaryDataLoadsAndMergesIntoATable()
    {
        GameHarness.Fresh();
        JsonObject obj = new JsonObject(Bin("{\"a\":1,\"b\":{\"x\":\"old\",\"y\":2},\"c\":[1,2]}"), true);
        Assert.Equal("{\"a\":1,\"b\":{\"x\":\"old\",\"y\":2},\"c\":[1,2]}", obj.print());

        // Nested table b is merged key by key (y kept), array c is replaced ([1,2] becomes [3])
        // and the new key d is added: 4 keys.
        Assert.True(obj.Merge(Bin("{\"b\":{\"x\":\"new\"},\"c\":[3],\"d\":true}")));
        Assert.Equal("{\"a\":1,\"b\":{\"x\":\"new\",\"y\":2},\"c\":[3],\"d\":true}", obj.print());
        Assert.Equal(4, obj.keys.size);

        // 99 is no type byte, so Merge fails, logs one error and leaves the table as it was.
        Assert.False(obj.Merge(new byte[] { 99 }));
        Assert.Equal("{\"a\":1,\"b\":{\"x\":\"new\",\"y\":2},\"c\":[3],\"d\":true}", obj.print());
        Assert.Single(UnityHost.Errors);
        // An INT kind byte followed by a single byte of value gives a null node.
        Assert.True(new JsonObject(new byte[] { (byte)JsonNode.Type.INT, 1 }, true).IsNull());
    }

    // a text that is no JSON becomes a string node (JsonObject's rule); bytes that are no JSON a null node
    [Fact]
    public void AMalformedTextBecomesAStringNode()
    {
        GameHarness.Fresh();
        // The closing brace is missing.
        JsonObject bad = new JsonObject("{\"code\":200");
        Assert.True(bad.IsString());
        Assert.Equal("{\"code\":200", bad.str);
        Assert.Equal("\"{\\\"code\\\":200\"", bad.print());
        JsonObject merged = new JsonObject();
        merged.MergeFrom("not json");
        Assert.Equal("not json", merged.Str());
        Assert.True(new JsonObject(System.Text.Encoding.UTF8.GetBytes("[1,")).IsNull());
        Assert.Empty(UnityHost.Errors);
    }
}

public class DeepCopyTests
{
    /// <summary>
    /// It refers to itself, to test that a reference cycle is copied.
    /// </summary>
    class Trail
    {
        public Trail back;
    }

    // Deep copy: DeepCopy_S (BinaryFormatter: on .NET 10 through the System.Runtime.Serialization.Formatters package
    // and the EnableUnsafeBinaryFormatterSerialization switch) copies a repository
    // apart from the live one; DeepCopy copies a mail's coins as new coins with the same counts
    [Fact]
    public void DeepCopiesAreEqualAndApart()
    {
        GameHarness.StartAfterGuide();
        Repository live = Singleton<PlayerData>.Instance.repository;
        live.AddGoods<Goods>(GoodsFactory.CreateGoods(100001, 3));
        Repository copy = (Repository)live.DeepCopy_S();
        // Equal JSON shows that the copy holds the same data; the changes below show that it
        // shares none.
        Assert.Equal(JsonUtility.ToJson(live), JsonUtility.ToJson(copy));
        copy.FindGoods(100001).Count = 9;
        copy.VoiceList.Clear();
        Assert.Equal(3, live.FindGoods(100001).Count);
        Assert.NotEmpty(live.VoiceList);

        Mail mail = MailHelper.CreateMail(30, 2, 1, null);
        Mail mailCopy = (Mail)mail.DeepCopy();
        Assert.NotSame(mail.money, mailCopy.money);
        Assert.Equal(30, mailCopy.money.Count);
        Assert.Equal(2, mailCopy.ticket.Count);
        Assert.Equal(1, mailCopy.FriendId);
        mailCopy.money.Count = 5;
        Assert.Equal(30, mail.money.Count);
        Assert.Null(DeepCopyUtil.DeepCopy(null));

        // a list's items are private state behind an indexer; a back reference is copied once
        Repository repoCopy = (Repository)live.DeepCopy();
        Assert.Equal(JsonUtility.ToJson(live), JsonUtility.ToJson(repoCopy));
        repoCopy.VoiceList.Clear();
        Assert.NotEmpty(live.VoiceList);
        Trail trail = new Trail();
        trail.back = trail;
        Trail trailCopy = (Trail)trail.DeepCopy();
        // The copy's back reference points to the copy itself, not to the original, and the cycle
        // does not make copying loop.
        Assert.Same(trailCopy, trailCopy.back);
    }
}
