/*
 * Material-change payload: id, url, and a nullable enable flag.
 */
namespace CR
{
    public class OnMaterialDataChangedData
    {
        public string id;
        public string url;
        public bool? enable;
    }
}
