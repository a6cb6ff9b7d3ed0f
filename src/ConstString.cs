/*
 * String constants and plain public-field classes that Newtonsoft serializes to and from JSON for
 * messages. Attributes shape the JSON: StringEnumConverter writes an enum as its name, JsonIgnore
 * drops a field both ways, and NullValueHandling.Ignore leaves out null members. Request and
 * Response come as untyped and generic pairs. Each pair wraps an inner object that carries a uuid
 * plus a function or a code, together with either a string map or a typed payload. H5Component.ALL
 * lists its keys by reflection. CRColor and the nullable vectors in MoveEventData bridge to Unity
 * types.
 */
namespace CR
{
    public class ConstString
    {
        public const string AUDIO = "audio";
        public const string IMAGE = "image";
        public const string VIDEO = "video";
        public const string INIT_INFO = "init_info:";
        public const string JOIN_DONE = "join_done";
        public const string ROLE_DONE = "role_done";
        public const string FINISH = "unity_finish";
        public const string ANIMATION = "animation";
        public const string CHAT = "chat";
        public const string EMOJI = "emoji";
        public const string BROADCAST = "broadcast";
        public const string EFFECT = "effect";
        public const string SWITCHPLAYMODE = "switchPlayMode";
        public const string NEXTLENS = "nextLens";
        public const string LASTLENS = "lastLens";
    }

    /// <summary>
    /// StringEnumConverter writes CameraType as its name, such as "Main", instead of its number.
    /// </summary>
    public class ChangeCameraEventData
    {
        public string name;
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CameraType type;
    }

    public class MaterialChangeData
    {
        public int id;
        public string url;
        public bool isOn;
    }

    public class UploadFileEventData
    {
        public string requestId;
        public int materialId;
        public string materialType;
    }

    public class AudienceVoiceSwitchEventData
    {
        public string id;
        public bool isOn;
    }

    /// <summary>
    /// The dictionary is keyed by the Command enum, and Newtonsoft writes those keys as enum names.
    /// Every entry shares the one payload type T.
    /// </summary>
    public class DataChannelData<T>
    {
        public System.Collections.Generic.Dictionary<Command, T> data;
    }

    public class SwitchData
    {
        public int id;
        public string name;
        /// <summary>
        /// The @ lets the C# keyword be a field name. The JSON key is plain "switch".
        /// </summary>
        public string @switch;
    }

    public class RobotAreaData
    {
        public string area;
        public int count;
    }

    /// <summary>
    /// The IDGenerate attribute marks id for custom inspector handling. The attribute itself stores
    /// nothing.
    /// </summary>
    [System.Serializable]
    public class PathRobotAreaData
    {
        [IDGenerate]
        public string id;
        public string name;
    }

    public class RobotAreaDataList
    {
        public System.Collections.Generic.List<RobotAreaData> data;
    }

    /// <summary>
    /// Only these two int codes are defined. They share their values with HTTP 200 and 400.
    /// </summary>
    public class DataChannelErrorCode
    {
        public const int Success = 200;
        public const int Error = 400;
    }

    public class AnimationData
    {
        public string name;
    }

    public class H5ComponentsData
    {
        public System.Collections.Generic.Dictionary<string, bool> components;
    }

    public class ChatData
    {
        public string nickname;
        public string text;
    }

    public class EmojiData
    {
        public string nickname;
        public int id;
    }

    public class EffectData
    {
        public bool speak;
    }

    /// <summary>
    /// Component keys in which each constant's value equals its own field name. ALL depends on
    /// this.
    /// </summary>
    public class H5Component
    {
        public const string joystick = "joystick";
        public const string motions = "motions";
        public const string chat = "chat";
        public const string sceneSwitch = "sceneSwitch";
        public const string billboard = "billboard";
        public const string lastLensButton = "lastLensButton";
        public const string nextLensButton = "nextLensButton";
        public const string social = "social";
        public const string settingCommonBar = "settingCommonBar";
        public const string asr = "asr";
        public const string functionalBar = "functionalBar";
        public const string model = "model";
        public const string threeDMedia = "threeDMedia";

        /// <summary>
        /// Returns the names of the fields that reflection finds. GetFields with no flags returns
        /// public static and instance fields, so all 13 constants are included. Because each name
        /// equals its value, the result matches the constant strings, for example "joystick" and
        /// "asr". Array order follows reflection and is not guaranteed to match declaration order.
        /// A new public field whose name differs from its value would put the name, not the value,
        /// in the list.
        /// </summary>
        public static string[] ALL()
        {
            System.Reflection.FieldInfo[] fields = typeof(H5Component).GetFields();
            return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(fields, info => info.Name));
        }
    }

    public class ChangeSceneData
    {
        public string name;
    }

    public class PlayModeData
    {
        /// <summary>
        /// PlayMode has no converter attribute, so Newtonsoft writes it as its number by default.
        /// </summary>
        public PlayMode name;
    }

    public class NameValue
    {
        public string name;
    }

    public class IntValue
    {
        public int value;
    }

    public class HostModeRequestData
    {
        public string type;
        public int id;
        public string name;
        public string screen_id;
    }

    /// <summary>
    /// This has the same type, id and screen_id as HostModeRequestData, but replaces name with a
    /// bool result.
    /// </summary>
    public class HostModeResponseData
    {
        public string type;
        public int id;
        public bool result;
        public string screen_id;
    }

    public class IdData
    {
        public int id;
    }

    [System.Serializable]
    public class SpotData
    {
        public SpotDataItem spot;
    }

    [System.Serializable]
    public class SpotDataItem
    {
        public string key;
    }

    [System.Serializable]
    public class StuckEventData
    {
        public StuckEventDataItem stuck;
    }

    /// <summary>
    /// This class has no fields, so it serializes as an empty object {}.
    /// </summary>
    [System.Serializable]
    public class StuckEventDataItem
    {
    }

    [System.Serializable]
    public class PlayerData
    {
        public int id;
        /// <summary>
        /// JsonIgnore keeps networkId out of JSON in both directions. After deserializing, it stays
        /// 0 until code sets it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int networkId;
        public string name;
        public bool online;
        public bool mic;
        public string platform;
        public string roleType;
    }

    [System.Serializable]
    public class PlayerInfo
    {
        public PlayerData player;
    }

    [System.Serializable]
    public class GroupChatInfo
    {
        /// <summary>
        /// The list starts empty so adding needs no null check. An explicit null in the JSON can
        /// still replace it with null.
        /// </summary>
        public System.Collections.Generic.List<PlayerIdName> group_chat = new ();
    }

    [System.Serializable]
    public class PlayerIdName
    {
        public int id;
        public string name;
    }

    [System.Serializable]
    public class ScreenshotData
    {
        public UrlData screenshot;
    }

    [System.Serializable]
    public class UrlData
    {
        public string url = null;
        public string screen_id = null;
    }

    [System.Serializable]
    public class ShareScreenData
    {
        public string url;
        public int userId;
    }

    [System.Serializable]
    public class Tap
    {
        public TapData tap;
    }

    [System.Serializable]
    public class TapData
    {
        public string type;
        public string id;
        public string img_url;
    }

    [System.Serializable]
    public class ASRData
    {
        public string type;
        public string text;
        public string prefix;
    }

    /// <summary>
    /// This wrapper puts the payload under a single outer "request" key. Request&lt;T&gt; does the
    /// same with a typed payload.
    /// </summary>
    [System.Serializable]
    public class Request
    {
        public RequestData request;
    }

    [System.Serializable]
    public class Request<T>
    {
        public RequestData<T> request;
    }

    /// <summary>
    /// In the untyped form, params is a flat string-to-string map, so any nested value has to be
    /// encoded as a string.
    /// </summary>
    [System.Serializable]
    public class RequestData
    {
        public string uuid;
        public string function;
        public System.Collections.Generic.Dictionary<string, string> @params;
    }

    [System.Serializable]
    public class RequestData<T>
    {
        public string uuid;
        public string function;
        /// <summary>
        /// When params is null it is left out of the JSON entirely, rather than written as
        /// "params": null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public T @params;
    }

    [System.Serializable]
    public class Response
    {
        public ResponseData response;

        /// <summary>
        /// The parameterless constructor lets a deserializer create the object first and fill
        /// response afterwards.
        /// </summary>
        public Response()
        {
            
        }

        public Response(ResponseData responseData)
        {
            this.response = responseData;
        }
    }

    [System.Serializable]
    public class ResponseData
    {
        public string uuid;
        public string message;
        public int code;
        public System.Collections.Generic.Dictionary<string, string> data;
    }

    [System.Serializable]
    public class Response<T>
    {
        public ResponseData<T> response;

        public Response()
        {
            
        }

        public Response(ResponseData<T> responseData)
        {
            this.response = responseData;
        }
    }

    [System.Serializable]
    public class ResponseData<T>
    {
        public string uuid;
        public string message;
        public int code;
        public T data;
    }

    /// <summary>
    /// Each of the three parts is left out of the JSON when null, so a message can carry only some
    /// of them.
    /// </summary>
    [System.Serializable]
    public class AvatarButtonRequestData
    {
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IDNameData user;
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ButtonStateData follow;
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ButtonStateData chat;
    }

    [System.Serializable]
    public class ButtonStateData
    {
        public bool show;
        public bool disabled;
    }


    [System.Serializable]
    public class AvatarCreationData
    {
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string avatarImgUrl;
        /// <summary>
        /// When selectUi is null it is left out of the JSON. With no converter attribute, the enum
        /// is written as a number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AvatarPart? selectUi;
        /// <summary>
        /// This starts empty and holds one Selected per AvatarPart key. Newtonsoft writes the keys
        /// as enum names.
        /// </summary>
        public System.Collections.Generic.Dictionary<AvatarPart, Selected> avatarData = new ();
    }

    [System.Serializable]
    public class Selected
    {
        public string material;
        public string key;
        /// <summary>
        /// color is left out of the JSON when null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CRColor color;
    }

    /// <summary>
    /// A serializable float copy of a Unity Color. SetColor and GetColor copy component for
    /// component, so a round trip returns the same r, g, b and a.
    /// </summary>
    [System.Serializable]
    public class CRColor
    {
        public float r;
        public float g;
        public float b;
        public float a;
        public void SetColor(UnityEngine.Color color)
        {
            r = color.r;
            g = color.g;
            b = color.b;
            a = color.a;
        }

        public UnityEngine.Color GetColor()
        {
            return new UnityEngine.Color(r, g, b, a);
        }
    }

    public class MoveEventData
    {
        public long id;
        /// <summary>
        /// Both vectors are nullable, so either one can be absent from a message on its own.
        /// </summary>
        public UnityEngine.Vector3? position;
        public UnityEngine.Vector3? rotation;
    }

}
