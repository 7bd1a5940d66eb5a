/*
 * Holds the current level number as a static int, zero until assigned.
 */
using UnityEngine;

public class ChonLevel : MonoBehaviour {

    public static int currentLevel;
}
