using UnityEngine;
using UnityEngine.UI;

public class LoadMenuAsync: MonoBehaviour
{


    void Start()
    {
		
    }

    void Update()
    {

    }
}
