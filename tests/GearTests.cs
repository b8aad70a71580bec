/*
 * Checks gear placement and the economy on level 1: spawning puts a gear on a free spawn point and
 * charges the current price, dragging moves it onto a slot or sells it in the delete zone, and
 * diamonds buy gear tiers that are saved in PlayerPrefs. MoneyAndPrice and FreePoints read the
 * labels and the count of free points, which the tests compare after each step. The last two tests
 * call the TextMeshPro digit and phone validators directly, without loading any scene.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// Jobs 12 to 15: placing, moving and selling gears, the shop, and the input validators.
public class GearTests : Play
{
    /// <summary>
    /// Money label first, then the price label, so one assert compares both.
    /// </summary>
    private static string[] MoneyAndPrice()
    {
        return new[] { Manager.TotalMoneyLabel.text, Manager.PriceTwr.text };
    }

    private static int FreePoints()
    {
        // Spawn points that are still free: level 1 starts with three, and each placed gear takes
        // one.
        return GameObject.FindGameObjectsWithTag("SpawnPointsGears").Length;
    }

    [Fact]
    public void PlacingAGearChargesThePriceAndTakesASpawnPoint()
    {
        Load(1);
        GameObject gear = PlaceGear();
        Assert.Equal(GameObject.FindWithTag("SpawnDell").transform.position, gear.transform.position);
        Assert.Equal(2, FreePoints());
        // Money starts at 10 and the first gear costs 1, which leaves 9; the next price shows 6.
        Assert.Equal(new[] { "9", "6" }, MoneyAndPrice());
    }

    [Fact]
    public void NoGearIsPlacedWithoutMoneyOrAFreePoint()
    {
        Load(1);
        RandomSpawn spawner = Loader<RandomSpawn>.Instance;
        // With no money, spawn places nothing: all three points stay free and the price stays at
        // 1.
        Manager.TotalMoney = 0;
        spawner.spawn();
        Assert.Equal(3, FreePoints());
        Assert.Equal(new[] { "0", "1" }, MoneyAndPrice());

        Manager.TotalMoney = 100;
        // Three gears fill the three points. Prices 1, 6 and 11 leave 100 - 18 = 82, and the price
        // rises by 5 each time to 16.
        for (int i = 0; i < 3; i++)
        {
            spawner.spawn();
        }
        StringWriter log = new StringWriter();
        Console.SetError(log);
        spawner.spawn();
        // A fourth spawn finds no free point, writes this message to standard error and charges
        // nothing.
        Assert.Equal("Места больше нет", log.ToString().Trim());
        Assert.Equal(new[] { "82", "16" }, MoneyAndPrice());
    }

    [Fact]
    public void AGearDraggedOntoASlotStaysThereAndSellsInTheDeleteZone()
    {
        Load(1);
        GameObject gear = PlaceGear();
        GameObject slot = GameObject.FindGameObjectsWithTag("GearsSide")[1];
        Program.Drag(gear, slot.transform.position);
        Assert.Equal(slot.transform.position, gear.transform.position);
        // The slot is marked full, the gear is retagged, its spawn point is free again and its
        // tower script is enabled.
        Assert.Equal(new[] { "SideFull", "Gearss" }, new[] { slot.tag, gear.tag });
        Assert.Equal(3, FreePoints());
        Assert.True(gear.GetComponent<TowerControll>().enabled);
        Assert.Equal(new[] { "towerbuild" }, Sounds());

        // A second gear, grabbed where it was placed, on the other slot; selling the first frees its own slot.
        Loader<RandomSpawn>.Instance.spawn();
        Engine.Run(1);
        GameObject other = GameObject.FindWithTag("GearsSide");
        Program.Drag(GameObject.FindWithTag("SpawnDell"), other.transform.position);
        Program.Drag(gear, GameObject.FindWithTag("Delete").transform.position);
        Assert.False(gear);
        Assert.Equal(new[] { "SideFull", "GearsSide" }, new[] { other.tag, slot.tag });
        // Money was 9, then 3 after the second gear at price 6, so the sale of the first gear adds
        // 5 to reach 8 and plays the arrow sound.
        Assert.Equal("8", Manager.TotalMoneyLabel.text);
        Assert.Equal(new[] { "towerbuild", "towerbuild", "arrow" }, Sounds());
    }

    [Fact]
    public void DiamondsBuyGearTiersInOrderAndResetUndoesThem()
    {
        // With 6 diamonds the label shows 5 a frame after the first tier; after all three tiers
        // none are left.
        PlayerPrefs.SetInt("Diam", 6);
        Load(1);
        Buy shop = Find<Buy>();
        RandomSpawn spawner = Loader<RandomSpawn>.Instance;
        Assert.Equal("6", shop.diamlab.text);
        spawner.Buy1();
        Assert.True(shop.one.activeSelf && shop.one1.GetComponent<Animator>().enabled && shop.buy2.gameObject.activeSelf);
        Assert.False(shop.buy1.gameObject.activeSelf || shop.two.activeSelf);
        Engine.Run(1);
        Assert.Equal("5", shop.diamlab.text);
        spawner.Buy2();
        spawner.Buy3();
        Assert.True(shop.three.activeSelf && shop.three3.GetComponent<Animator>().enabled);
        // Owning the third tier makes the spawner's gear list equal to the whole prefab list.
        Assert.Equal(spawner.pref, spawner.Gears);
        Assert.Equal(0, PlayerPrefs.GetInt("Diam"));

        // Reset hides every tier, shows only the first buy button, clears the saved tier and
        // leaves only the first prefab.
        spawner.Reset();
        Assert.False(shop.one.activeSelf || shop.two.activeSelf || shop.three.activeSelf || shop.two2.GetComponent<Animator>().enabled);
        Assert.Equal(new[] { true, false, false }, new[] { shop.buy1, shop.buy2, shop.buy3 }.Select(button => button.gameObject.activeSelf));
        Assert.Equal(0, PlayerPrefs.GetInt("BUY"));
        Assert.Equal(new[] { spawner.pref[0] }, spawner.Gears);
    }

    [Fact]
    public void TheSavedTierShowsAtStartAndTooFewDiamondsBuyNothing()
    {
        // A negative saved count shows as 0, and the saved tier 2 shows tiers one and two with
        // only the third button.
        PlayerPrefs.SetInt("Diam", -2);
        PlayerPrefs.SetInt("BUY", 2);
        Load(1);
        Buy shop = Find<Buy>();
        Assert.True(shop.one.activeSelf && shop.two.activeSelf && shop.buy3.gameObject.activeSelf);
        Assert.False(shop.three.activeSelf || shop.buy1.gameObject.activeSelf || shop.buy2.gameObject.activeSelf);
        Assert.Equal("0", shop.diamlab.text);
        // With no diamonds, Buy3 leaves the count at 0, shows no third tier and adds no gear.
        Loader<RandomSpawn>.Instance.Buy3();
        Assert.Equal(0, PlayerPrefs.GetInt("Diam"));
        Assert.False(shop.three.activeSelf);
        Assert.Single(Loader<RandomSpawn>.Instance.Gears);
    }

    [Fact]
    public void DigitValidatorTakesDigitsOnly()
    {
        TMP_DigitValidator validator = new TMP_DigitValidator();
        string text = "12";
        int pos = 2;
        // A digit is returned and inserted at the caret, which moves on by one; any other
        // character returns 0 and changes nothing.
        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal(new object[] { "127", 3 }, new object[] { text, pos });
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'x'));
        Assert.Equal(new object[] { "127", 3 }, new object[] { text, pos });
    }

    [Fact]
    public void PhoneValidatorFormatsTypedDigitsAndRejectsTheRest()
    {
        TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        // Each typed digit is accepted, and the ten digits end up in the bracketed layout with the
        // caret after all 14 characters.
        foreach (char digit in "8887772222")
        {
            Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
        }
        Assert.Equal("(888) 777-2222", text);
        Assert.Equal(14, pos);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, '-'));
        Assert.Equal("(888) 777-2222", text);

        // Typing after an unclosed area code inserts the bracket and the space before the digit,
        // which moves the caret to 7.
        text = "(888";
        Assert.Equal('7', validator.Validate(ref text, ref pos, '7'));
        Assert.Equal("(888) 7", text);
        Assert.Equal(7, pos);
    }
}
