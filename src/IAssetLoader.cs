using Cysharp.Threading.Tasks;
using UnityEngine;

namespace CR
{
    /// <summary>
    /// Loads a model file into a GameObject; HttpHelper.GetModel resolves it from MainContainer.
    /// </summary>
    public interface IAssetLoader
    {
        UniTask<GameObject> LoadModelFromFile(string path);
    }
}
