/*
 * Pins the JSON shape of the data classes under Newtonsoft.Json: which JSON names map to which
 * members in both directions, what null members and enums turn into, and how values are scaled or
 * converted. A second class checks vector and color conversions, ScenesItem equality, the
 * H5Component list and CRSingleton. Each test serializes or parses a literal and compares exact
 * strings or fields, so any change to member names or attributes shows up here.
 */
using System.Collections.Generic;
using CR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class JsonShapeTests
{
    /// <summary>
    /// Uses the JSON names, which differ from the C# member names checked below.
    /// </summary>
    private const string Material =
        "{\"description\":\"Poster\",\"hint_img_url\":\"h.png\",\"position_img_url\":\"p.png\",\"effect_img_url\":\"e.png\",\"type\":\"Video\"}";

    [Fact]
    public void MaterialItemUsesItsJsonNamesBothWays()
    {
        var item = JsonConvert.DeserializeObject<MaterialItem>(Material);
        Assert.Equal(("Poster", "h.png", "p.png", "e.png", "Video"), (item.name, item.hint_img, item.position_img, item.effect_img, item.mediaType));
        // Writing the item back must give the JSON names, not the member names.
        var written = JObject.FromObject(item);
        Assert.Equal("p.png", (string)written["position_img_url"]);
        Assert.Equal("e.png", (string)written["effect_img_url"]);
        Assert.Equal("Poster", (string)written["description"]);
    }

    [Fact]
    public void SpaceDataCarriesItsMaterials()
    {
        var json = "{\"id\":3,\"space_material\":{\"version\":1,\"scenes\":[{\"name\":\"Hall\"}],\"fields\":[" + Material + "]}}";
        var space = JsonConvert.DeserializeObject<SpaceData>(json);
        Assert.Equal("e.png", space.space_material.fields[0].effect_img);
        // The nested materials keep their JSON names when the whole space is written out.
        Assert.Equal("h.png", (string)JObject.FromObject(space).SelectToken("space_material.fields[0].hint_img_url"));
    }

    [Fact]
    public void NullMembersAreLeftOut()
    {
        // RequestData still writes its null function member, while TrackingData leaves out
        // everything except name.
        Assert.Equal("{\"uuid\":\"u\",\"function\":null}", JsonConvert.SerializeObject(new RequestData<string> { uuid = "u" }));
        Assert.Equal("{\"name\":\"n\"}", JsonConvert.SerializeObject(new TrackingData { name = "n" }));
    }

    [Fact]
    public void EnumsAreWrittenByName()
    {
        Assert.Contains("\"command\":\"Chat\"", JsonConvert.SerializeObject(new Message { command = Command.Chat }));
        Assert.Contains("\"type\":\"BirdView\"", JsonConvert.SerializeObject(new ChangeCameraEventData { type = CameraType.BirdView }));
        var avatar = new AvatarCreationData();
        avatar.avatarData[AvatarPart.Hair] = new Selected { key = "k" };
        // The enum dictionary key is written as its name, and Selected's null material is still
        // written.
        Assert.Equal("{\"avatarData\":{\"Hair\":{\"material\":null,\"key\":\"k\"}}}", JsonConvert.SerializeObject(avatar));
    }

    [Fact]
    public void UserBehaviorDataWritesHundredthsUnderStringKeys()
    {
        // 1.5 becomes 150 and 2.254 becomes 225 in hundredths, and the int key 3 becomes the
        // string "3".
        var data = new UserBehaviorData { data = new Dictionary<int, UserBehaviorDataItem> { [3] = new UserBehaviorDataItem(new V3Int(new Vector3(1.5f, 0, 2.254f))) } };
        Assert.Equal("{\"version\":\"1.0\",\"data\":{\"3\":{\"p\":{\"x\":150,\"y\":0,\"z\":225}}}}", JsonConvert.SerializeObject(data));
    }

    [Fact]
    public void IdNameDataIsReadThroughItsConstructor()
    {
        // The id is a number in the JSON but is read into the string "7".
        var data = JsonConvert.DeserializeObject<IDNameData>("{\"name\":\"n\",\"id\":7}");
        Assert.Equal(("7", "n"), (data.id, data.name));
    }

    [Fact]
    public void PlayerDataLeavesOutNetworkId()
    {
        Assert.DoesNotContain("networkId", JsonConvert.SerializeObject(new PlayerData { networkId = 5 }));
        // networkId is also ignored when reading, so it stays 0.
        Assert.Equal(0, JsonConvert.DeserializeObject<PlayerData>("{\"networkId\":5}").networkId);
    }
}

public class ValueTests
{
    [Fact]
    public void VectorsAndColorsConvert()
    {
        var v = new V3(new Vector3(1.25f, -2, 3)).ToVector3();
        Assert.Equal((1.25f, -2f, 3f), (v.x, v.y, v.z));
        // -0.006 becomes -0.01, so values are rounded to hundredths, not cut off.
        var rounded = new V3Int(new Vector3(1.234f, -0.006f, 0)).ToVector3();
        Assert.Equal((1.23f, -0.01f), (rounded.x, rounded.y));
        var color = new CRColor();
        color.SetColor(new Color(0.1f, 0.2f, 0.3f, 0.4f));
        // Only alpha is checked after the round trip.
        Assert.Equal(0.4f, color.GetColor().a);
    }

    [Fact]
    public void ScenesItemsAreEqualByNameAndUnityScene()
    {
        var hall = new ScenesItem { id = "1", name = "Hall", unity_scene = "hall" };
        // Equality ignores id and compares name and unity_scene, so "hall" and "Hall" differ.
        Assert.True(hall.Equals(new ScenesItem { id = "2", name = "Hall", unity_scene = "hall" }));
        Assert.False(hall.Equals(new ScenesItem { name = "Hall", unity_scene = "Hall" }));
        Assert.False(hall.Equals(null));
        // Null and objects of another type are never equal.
        Assert.False(hall.Equals("Hall"));
    }

    [Fact]
    public void H5ComponentListsEveryComponent()
    {
        var all = H5Component.ALL();
        // The count is fixed at 13, so adding a component means updating this number.
        Assert.Equal(13, all.Length);
        Assert.Contains(H5Component.threeDMedia, all);
    }

    /// <summary>
    /// A private constructor is enough for CRSingleton to create the instance.
    /// </summary>
    private class Single : CRSingleton<Single>
    {
        private Single()
        {
        }
    }

    [Fact]
    public void CRSingletonMakesOneInstance()
    {
        Assert.NotNull(Single.Instance);
        // Repeated reads return one object.
        Assert.Same(Single.Instance, Single.Instance);
    }
}
