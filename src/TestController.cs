using System;
using UnityEngine;

public class TestController : MonoBehaviour
{
    public static TestController Instance;

    public void ShowTestPanel()
    {
        throw new NotImplementedException();
    }
}
