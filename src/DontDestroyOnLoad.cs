/*
 * Keeps the attached GameObject alive across scene loads once its Start runs.
 */
using UnityEngine;

/** DontDestroyOnLoad
 * 
 * 场景跳转时使其保持在内存中
 */
public class DontDestroyOnLoad : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
