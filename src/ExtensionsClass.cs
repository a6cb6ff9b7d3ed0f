/*
 * Static extension helpers for colon-split "name:content" strings, Transform and Vector3
 * utilities, uGUI text sizing and layout rebuilding, and accessors for a JSON envelope holding
 * "request" and "response" objects. The JSON accessors chain null-conditional lookups, so a
 * missing level yields null or a default instead of throwing. The helpers keep no state and do not
 * depend on each other. Only RebuildLayout defers its work; every other helper finishes before
 * returning.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace CR
{
    public static class ExtensionsClass
    {
        /// <summary>
        /// 比如文件名:文件内容,这个方法获取 : 后的文件内容
        /// </summary>
        /// <example>文件名:文件内容</example>
        public static string SubAfterColon(this string self)
        {
            // With no colon IndexOf gives -1, so the whole string comes back; "a:b:c" gives "b:c"
            // because only the first colon splits.
            return self.Substring(self.IndexOf(':') + 1);
        }

        public static string GetCommand(this string self)
        {
            var index = self.IndexOf(':');
            // Needs a colon after the first character: "get:1" gives "get", while ":x" or "abc"
            // come back unchanged.
            if (index > 0)
            {
                return self.Substring(0, index);
            }

            return self;
        }

        public static T GetComponentByPath<T>(this Transform self, string path) where T : UnityEngine.Object
        {
            // Find accepts a slash-separated path below this transform; an unmatched path returns
            // null rather than throwing.
            var childTransform = self.Find(path);
            if (childTransform)
            {
                return childTransform.GetComponent<T>();
            }

            return null;
        }


        public static float DistanceXZ(this Vector3 a, Vector3 b)
        {
            // Vector3 is a struct, so flattening b here leaves the caller's vector untouched;
            // height is ignored, e.g. (0,5,0) to (3,0,4) gives 5.
            b.y = a.y;
            return Vector3.Distance(a, b);
        }

        public static void SetTextSize(this Text targetText, string contentStr, int minWidth = 200, int maxWidth = 800)
        {
            if (targetText == null)
                return;
            targetText.text = contentStr;

            // Text whose preferred width fits within minWidth keeps the rect's current size.
            if (targetText.preferredWidth <= minWidth)
                return;

            if (targetText.preferredWidth <= maxWidth)
            {
                targetText.rectTransform.sizeDelta =
                    new Vector2(targetText.preferredWidth, targetText.rectTransform.sizeDelta.y);
            }
            else
            {
                // Width is fixed to maxWidth first because Text measures preferredHeight against
                // the rect's width; read earlier, it would give the unwrapped height. For
                // preferredWidth 1200 and maxWidth 800 the rect becomes 800 wide and as tall as
                // the wrapped lines, rounded up.
                targetText.rectTransform.sizeDelta = new Vector2(maxWidth, targetText.rectTransform.sizeDelta.y);

                var textHeight = Mathf.CeilToInt(targetText.preferredHeight);

                targetText.rectTransform.sizeDelta = new Vector2(maxWidth, textHeight);
            }
        }
        
        public static void SetTextSize(this InputField targetText, string contentStr, int minWidth = 200, int maxWidth = 800)
        {
            if (targetText == null)
                return;
            targetText.text = contentStr;

            // Unlike the Text overload there is no lower bound here: any text up to maxWidth takes
            // both its preferred width and preferred height.
            if (targetText.preferredWidth <= maxWidth)
            {
                targetText.GetComponent<RectTransform>().sizeDelta =
                    new Vector2(targetText.preferredWidth, targetText.preferredHeight);
            }
            else
            {
                targetText.GetComponent<RectTransform>().sizeDelta = new Vector2(maxWidth, targetText.GetComponent<RectTransform>().sizeDelta.y);

                var textHeight = Mathf.CeilToInt(targetText.preferredHeight);

                targetText.GetComponent<RectTransform>().sizeDelta = new Vector2(maxWidth, textHeight);
            }
        }

        public static async void RebuildLayout(this Transform self)
        {
            // The short wait lets the caller return before the rebuild runs; as async void,
            // exceptions thrown below cannot be caught by the caller.
            await Task.Delay(1);
            var layouts = self.GetComponentsInChildren<LayoutGroup>();
            foreach (var layout in layouts)
            {
                LogKit.I(layout.name);
                // Rebuilds each active LayoutGroup under this transform, including one on itself,
                // after logging its name.
                LayoutRebuilder.ForceRebuildLayoutImmediate(layout.GetComponent<RectTransform>());
            }
        }

        public static int GetActiveChildCount(this Transform self)
        {
            var count = 0;
            for (var i = 0; i < self.childCount; i++)
            {
                // activeSelf ignores the parents' state, so a child counts whenever its own flag
                // is set.
                if (self.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }

            return count;
        }

        public static string GetRequestUuid(this JObject jObject)
        {
            return jObject["request"]?["uuid"]?.ToString();
        }

        public static string GetResponseUuid(this JObject jObject)
        {
            return jObject["response"]?["uuid"]?.ToString();
        }

        public static JObject GetRequestParams(this JObject jObject)
        {
            return jObject["request"]?["params"]?.ToObject<JObject>();
        }

        public static T GetRequestParam<T>(this JObject jObject, params string[] key)
        {
            // Walks params one key per argument: keys ("a","b") read request.params.a.b; with no
            // keys the params token itself is converted, and any missing step yields default(T).
            var result = jObject["request"]?["params"];
            foreach (var v in key)
            {
                result = result?[v];
            }

            if (result != null) return result.ToObject<T>();
            return default;
        }

        public static int GetResponseCode(this JObject jObject)
        {
            // Accepts a number or a numeric string; a missing or non-integer code maps to
            // DataChannelErrorCode.Error.
            if (Int32.TryParse(jObject["response"]?["code"]?.ToString(), out var code))
            {
                return code;
            }

            return DataChannelErrorCode.Error;
        }

        public static string GetRequestFunction(this JObject jObject)
        {
            return jObject["request"]?["function"]?.ToString();
        }

        public static bool ContainsToken(this JObject jObject, string key)
        {
            // key is a JSONPath such as "request.params.id"; a JSON null or a value whose text is
            // empty counts as absent.
            var result = jObject.SelectToken(key);
            return result != null && result.Type != JTokenType.Null && !string.IsNullOrEmpty(result.ToString());
        }

        public static string[] SplitString(this string self, int chunkSize)
        {
            // Chunk count rounds up: "abcdefg" with size 3 gives "abc", "def", "g"; an empty
            // string gives an empty array.
            int total = (int)Math.Ceiling((double)self.Length / chunkSize);

            string[] chunks = new string[total];

            for (int i = 0; i < total; i++)
            {
                int start = i * chunkSize;
                int length = Math.Min(chunkSize, self.Length - start);

                chunks[i] = self.Substring(start, length);
            }

            return chunks;
        }

        /// <summary>
        /// 判断一个数组是否是字符串数组且长度不小于 length
        /// </summary>
        public static bool IsStringArray(this object[] self, out string[] strings, int length)
        {
            // The pattern tests the runtime array type, so only an actual string[] passes and an
            // object[] that merely holds strings fails. On failure strings is an empty array,
            // never null.
            if (self is string[] strs && strs.Length >= length)
            {
                strings = strs;
                return true;
            }

            strings = Array.Empty<string>();
            return false;
        }
    }
}
