using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Implemented by objects that react when hit by a ray; RayCast is the entry point.
/// </summary>
public interface IRayCastObj
{
    UnityEvent RayCastEvent { get; set; }

    void RayCast();
}

public class NewBehaviourScript : MonoBehaviour,IRayCastObj
{

    /// <summary>
    /// Serialized so listeners can be wired up in the Inspector.
    /// </summary>
    [SerializeField]
    UnityEvent rayCastEvent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public UnityEvent RayCastEvent { get => rayCastEvent; set => rayCastEvent = value; }

    public void RayCast()
    {
        rayCastEvent.Invoke();
    }
}
