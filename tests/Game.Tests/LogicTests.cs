/*
 * Calls the game's logic classes and ScriptableObject configs directly, with no screens involved.
 * LogicTests covers race item draws, battle hash checks, MathLib geometry, polygon triangulation,
 * manifest building and jewel config conversion. ProductionDataTests resets UnityHost and the
 * cached production data before each test, so Get loads afresh under whatever language that test
 * sets. CommonTests pins the number, colour and hash formatting. Random draws are sampled 300
 * times and only the set of distinct results is checked.
 */
using System.Linq;
using Library;
using UnityEngine;
using Xunit;

/// <summary>The classes of pure logic, called directly.</summary>
public class LogicTests
{
    [Fact]
    public void RaceItemDrawsOnlyItemsWeightedForThePlace()
    {
        // 300 draws for first place; every distinct id must lie in 5 to 11.
        int[] first = Enumerable.Range(0, 300).Select(_ => RaceItem.pickRaceItem(1)).Distinct().ToArray();
        Assert.All(first, id => Assert.Contains(id, new[] { 5, 6, 7, 8, 9, 10, 11 }));
        // With the second argument true, the shield is never drawn and 0 never comes out.
        int[] shielded = Enumerable.Range(0, 300).Select(_ => RaceItem.pickRaceItem(1, true)).Distinct().ToArray();
        Assert.DoesNotContain((int)ItemType.Shield, shielded);
        Assert.DoesNotContain(0, shielded);
    }

    [Fact]
    public void BattleValidationChecksTheHashOfItsOwnUid()
    {
        // The hash depends on both the uid given to the constructor and the guid, so changing
        // either one fails the check.
        string hash = new BattleValidation(7).GenerateHash("guid-1");
        Assert.True(new BattleValidation(7).CheckHash("guid-1", hash));
        Assert.False(new BattleValidation(8).CheckHash("guid-1", hash));
        Assert.False(new BattleValidation(7).CheckHash("guid-2", hash));
    }

    [Fact]
    public void MathLibComputesCurvesSplitsAndOverlaps()
    {
        // A quarter of the way through a 360 period, the sine curve is at its peak of 1; the
        // comparison uses four decimal places.
        Assert.Equal(1f, MathLib.GetValueInSinCurve(0.25f, 360f), 4);
        // 0 lies halfway between -10 and 10, and 15 halfway between 10 and 20, so both give 0.5.
        Assert.Equal(0.5f, MathLib.percentBetween(0f, -10f, 10f));
        Assert.Equal(0.5f, MathLib.percentBetween(15f, 10f, 20f));
        // With the ends included, 5 points split 0..1 into steps of 0.25. Without the ends, 3
        // points sit at the quarter marks inside. A single point goes to the middle.
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f, 1f }, MathLib.separateOneInto(5));
        Assert.Equal(new[] { 0.25f, 0.5f, 0.75f }, MathLib.separateOneInto(3, false));
        Assert.Equal(new[] { 0.5f }, MathLib.separateOneInto(1));
        // The rectangles overlap where x runs from 1.5 to 2; one starting at 3 lies past the first
        // one's right edge at 2.
        Assert.True(MathLib.AABB(new Rect(0, 0, 2, 2), new Rect(1.5f, 0, 2, 2)));
        Assert.False(MathLib.AABB(new Rect(0, 0, 2, 2), new Rect(3f, 0, 2, 2)));
        // Both parts keep the sign: -1.25 splits into -1 and -0.25.
        MathLib.SeperateFloat(-1.25f, out int integer, out float fraction);
        Assert.Equal(-1, integer);
        Assert.Equal(-0.25f, fraction, 4);
        // Zero counts as having the same sign as a negative number.
        Assert.True(MathLib.isSameSign(0f, -3f));
        Assert.False(MathLib.isSameSign(2f, -3f));
        Assert.True(MathLib.isSameDirection(new Vector3(1, 0, 0), new Vector3(5, 0.1f, 0)));
        // The expected 270 shows that the result covers the full circle rather than only 0 to 180.
        Assert.Equal(270f, MathLib.AngleBetween(new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(0, -1, 0), true), 3);
    }

    [Fact]
    public void TriangulatorSplitsAPolygonIntoTriangles()
    {
        // A five-point house shape gives three triangles, so nine indices, and every vertex is
        // used.
        int[] indices = new Triangulator(new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(1, 3), new Vector2(0, 2) }).Triangulate();
        Assert.Equal(9, indices.Length);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, indices.Distinct().OrderBy(i => i));
    }

    [Fact]
    public void ManifestPresetBuildsFromItsTemplateWithEachPermissionOnce()
    {
        ManifestPreset preset = ScriptableObject.CreateInstance<ManifestPreset>();
        // The two INTERNET entries differ only in case and must collapse into one uses-permission
        // line that keeps the first spelling.
        preset.permissions = new[] { "android.permission.INTERNET", "ANDROID.PERMISSION.internet", "android.permission.VIBRATE" };
        preset.applcationSection = "<activity/>";
        preset.applicationTag = "android:label=\"x\"";
        // {0} takes the permission lines, {1} the applcationSection and {2} the applicationTag
        // attributes.
        preset.manifestTemplate = new TextAsset("<manifest>{0}<application {2}>{1}</application></manifest>");
        Assert.Equal("<manifest>\n\t<uses-permission android:name=\"android.permission.INTERNET\" />\n\t<uses-permission android:name=\"android.permission.VIBRATE\" />"
            + "<application android:label=\"x\"><activity/></application></manifest>", preset.Build());
    }

    [Fact]
    public void DevJewelConfigCastsTexturesToTheirNames()
    {
        DevJewelConfig config = ScriptableObject.CreateInstance<DevJewelConfig>();
        config.mineSlotPrice = new[] { 1, 2, 3, 4 };
        // A null texture becomes an empty string in the production config.
        config.jewels = new[] { new DevJewelConfig.Jewel { name = "ruby", itemTextures = new[] { new Texture2D(1, 1) { name = "ruby1" }, null } } };
        config.jewelTypes = new[] { new DevJewelConfig.JewelType { name = "round", borderTexture = new Texture2D(1, 1) { name = "border" } } };
        JewelConfig production = config.CastToProduction();
        Assert.Equal(new[] { 1, 2, 3, 4 }, production.mineSlotPrice);
        Assert.Equal(new[] { "ruby1", "" }, production.jewels[0].itemTextures);
        Assert.Equal("border", production.jewelTypes[0].borderTexture);
        // iconTexture was never set, so it also comes out empty.
        Assert.Equal("", production.jewelTypes[0].iconTexture);
    }
}

/// <summary>The data asset, its translations, and what reads them.</summary>
public class ProductionDataTests
{
    public ProductionDataTests()
    {
        // Clearing the cached data makes Get in each test load from scratch rather than reuse an
        // earlier test's language.
        UnityHost.Reset();
        RSProductionData._pData = null;
    }

    [Fact]
    public void TranslateTakesKeysWithOrWithoutAtAndPutsValuesIn()
    {
        // The leading @ is optional.
        Assert.Equal("Guest Login", Translate.T("@ui.landing.guestlogin"));
        Assert.Equal("Guest Login", Translate.T("ui.landing.guestlogin"));
        // The placeholder values follow the key after #, as name and value pairs; the params
        // overload takes the same pairs.
        Assert.Equal("This account is suspended for 3 days from today.",
            Translate.T("@error.login.accountTemporaryBanned.description#@days#3#@dateTime#today#"));
        Assert.Equal("This account is suspended for 3 days from today.",
            Translate.T("error.login.accountTemporaryBanned.description", "@days", 3, "@dateTime", "today"));
        // An unknown key comes back as the key without its @.
        Assert.Equal("no.such.key", Translate.T("@no.such.key"));
    }

    [Fact]
    public void CharacterStatsBonusDescribesItsStatThroughTranslate()
    {
        Assert.Equal("Speed +5", new CharacterStatsBonus { type = CharacterStatsBonus.Type.STATS_SPEED_FLAT, Value1 = 5 }.GetDescription());
        Assert.Equal("Endurance -2.5", new CharacterStatsBonus { type = CharacterStatsBonus.Type.STATS_ENDURANCE_FLAT, Value1 = -2.5f }.GetDescription());
        // A type with no stat text gives an empty description.
        Assert.Equal("", new CharacterStatsBonus { type = CharacterStatsBonus.Type.DOUBLE_SKILL_BAR, Value1 = 1 }.GetDescription());
        Assert.NotEqual(CharacterStatsBonus.Type.ONHIT_SELF_SLOW_ONLY_2ITEMS, CharacterStatsBonus.Type.ONHIT_SELF_SLOW_ONLY_ALL);
    }

    [Fact]
    public void GameTipsGivesATranslatedLoadingTip()
    {
        string[] tips = RSProductionData.Get().gameTips.gameloadingTips.Select(key => RSProductionData.Get().translationDict[key]).ToArray();
        // The random tip must be one of the translated loading tips.
        Assert.Contains(GameTips.GetRandomTips(GameTipsType.GAMELOADING), tips);
    }

    [Fact]
    public void ProductionDataTakesTheTableAndServerTextsOfThePlayersLanguage()
    {
        RSProductionData data = RSProductionData.Get();
        Assert.Equal(4, data.characterSettingPresetDict.Count);
        Assert.Equal(ViewIndex.LANDING, data.viewSettingDict[ViewIndex.LANDING].viewIndex);
        // The server row holds one value per language; under the default language the English
        // value replaces the text.
        data.UpdateTranslationData(new ApiJson.DatabaseApi.TranslationData(new Dictionary<string, object> { { "translationKey", "button.ok" }, { "zh", "ZH-OK" }, { "en", "EN-OK" } }));
        Assert.Equal("EN-OK", Translate.T("button.ok"));

        // Clear drops the loaded data, so the next Get reads the ZHTW setting. The table built
        // then maps each key to its ZHTW value and takes the zh value from a server row.
        RSProductionData.Clear();
        PPs.baseData.playerSetting_Language = LanguageId.ZHTW;
        data = RSProductionData.Get();
        Assert.Equal(data.translationData.translationValues_ZHTW[0], data.translationDict[data.translationData.translationKeys[0]]);
        data.UpdateTranslationData(new ApiJson.DatabaseApi.TranslationData(new Dictionary<string, object> { { "translationKey", "button.ok" }, { "zh", "ZH-OK" }, { "en", "EN-OK" } }));
        Assert.Equal("ZH-OK", Translate.T("button.ok"));
    }
}

/// <summary>The rules of Common that the screens show numbers and colours with.</summary>
public class CommonTests
{
    [Fact]
    public void CommonFormatsNumbersColoursAndKeys()
    {
        Assert.Equal("1,234,567", Common.NumberText(1234567));
        Assert.Equal("2.5", Common.NumberText(2.5f));
        // 2.25 rounds up to 2.3 at one decimal place.
        Assert.Equal(2.3f, Common.Round(2.25f, 1));
        Color color = Common.HexToColor("#ff8000");
        Assert.Equal(1f, color.r);
        // Hex 80 is 128, so green is 128/255, compared to five places.
        Assert.Equal(128 / 255f, color.g, 5);
        Assert.Equal(0f, color.b);
        // MD5String gives a 32-character lowercase hex string.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Common.MD5String("abc"));
    }
}
