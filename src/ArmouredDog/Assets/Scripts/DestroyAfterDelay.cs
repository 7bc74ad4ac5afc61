using UnityEngine;
using UnityEngine.UI;

public class DestroyAfterDelay : MonoBehaviour
{
    private void Start()
    {
        Destroy(gameObject, 4f);                    //Destroys the object after 4 seconds
    }
}
