/*
 * A login token holder, plus a generic wrapper whose data field carries any payload.
 */
using System;

namespace CR
{
    [Serializable]
    public class LoginData
    {
        public string token;
    }

    [Serializable]
    public class JsonData<T>
    {
        public T data;
    }
}
