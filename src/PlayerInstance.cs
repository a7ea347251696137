using UnityEngine;

public class PlayerInstance
{
}
