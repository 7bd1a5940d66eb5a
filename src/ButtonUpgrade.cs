/*
 * Holds five static upgrade prices, read by the example and tests after startup.
 */
using UnityEngine;

public class ButtonUpgrade : MonoBehaviour {

    public static int price_hop;
    public static int price_cl;
    public static int price_bv;
    public static int price_mana;
    public static int price_giay;
}
