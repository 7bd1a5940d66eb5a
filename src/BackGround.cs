/*
 * Holds one static flag shared by every script; it starts false.
 */
using UnityEngine;

public class BackGround : MonoBehaviour {

    public static bool isStartGame;
}
