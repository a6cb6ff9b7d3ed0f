using System.IO;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using QFramework.Example;
using SharpGLTF.Schema2;
using UnityEngine;

namespace CR
{
    /// <summary>
    /// Loads glTF 2.0 models (.gltf or .glb) as one GameObject per node of the default scene, each with the
    /// node's name and translation; meshes and materials are left out. Registers itself in Awake as the
    /// IAssetLoader that HttpHelper.GetModel resolves, so a scene that holds it can load models.
    /// </summary>
    [AddComponentMenu("")]
    public class ModelLoader : MonoBehaviour, IAssetLoader
    {
        void Awake()
        {
            MainContainer.Container.RegisterInstance<IAssetLoader>(this);
        }

        public async UniTask<GameObject> LoadModelFromFile(string path)
        {
            var model = await Task.Run(() => ModelRoot.Load(path));
            var root = new GameObject(Path.GetFileNameWithoutExtension(path));
            foreach (var node in model.DefaultScene.VisualChildren)
            {
                AddNode(node, root.transform);
            }
            return root;
        }

        private static void AddNode(Node node, Transform parent)
        {
            var go = new GameObject(node.Name);
            var translation = node.LocalTransform.Translation;
            go.transform.position = new Vector3(translation.X, translation.Y, translation.Z);
            go.transform.SetParent(parent);
            foreach (var child in node.VisualChildren)
            {
                AddNode(child, go.transform);
            }
        }
    }
}
