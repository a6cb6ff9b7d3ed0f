/*
 * User profile fields, plus an id and name pair that must be supplied at construction.
 */
using System;

namespace CR
{
    [Serializable]
    public class UserData
    {
        public int id;
        public string name;
        public string mobile;
        public string email;
    }

    public class IDNameData
    {
        public string id;
        public string name;

        /// <summary>
        /// IDNameData has no parameterless constructor, so Newtonsoft binds this one by matching
        /// parameter names to the JSON keys.
        /// </summary>
        public IDNameData(string id, string name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
