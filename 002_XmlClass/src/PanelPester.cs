using UnityEngine;

public class PanelPester : MonoBehaviour
{
}
