/*
 * Static lookup tables of stats. Five NPC blood tables and four NPC damage tables hold fifty
 * entries each, and the boss blood and damage tables hold eleven each.
 */
using UnityEngine;

public class NPCAttribute
{
    /// <summary>
    /// Values rise in groups of five, with the last of each group jumping further; NpcBlood02 and
    /// NpcBlood03 repeat these exact values.
    /// </summary>
    public static float[] NpcBlood01 =
    {
        8f, 13f, 15f, 18f, 28f, 31f, 34f, 37f, 40f, 52f, 58f, 64f, 70f, 75f, 90f, 100f, 110f, 120f, 130f, 144f, 160f, 176f, 192f, 208f, 220f, 244f, 269f, 293f, 318f, 326f, 363f, 399f, 435f, 472f, 477f, 530f, 583f, 636f, 690f, 698f, 776f, 853f, 931f, 1008f, 1040f, 1155f, 1271f, 1386f, 1502f, 2160f
    };
    /// <summary>
    /// Damage grows by one within each group of five and takes a larger step at every fifth entry,
    /// running from 14 to 168.
    /// </summary>
    public static float[] NpcDamage01 =
    {
        14f, 15f, 16f, 17f, 20f, 21f, 22f, 23f, 24f, 28f, 29f, 30f, 31f, 32f, 38f, 39f, 40f, 41f, 42f, 50f, 51f, 52f, 53f, 54f, 64f, 65f, 66f, 67f, 68f, 80f, 81f, 82f, 83f, 84f, 98f, 99f, 100f, 101f, 102f, 118f, 119f, 120f, 121f, 122f, 140f, 141f, 142f, 143f, 144f, 168f
    };
    public static float[] NpcBlood02 =
    {
        8f, 13f, 15f, 18f, 28f, 31f, 34f, 37f, 40f, 52f, 58f, 64f, 70f, 75f, 90f, 100f, 110f, 120f, 130f, 144f, 160f, 176f, 192f, 208f, 220f, 244f, 269f, 293f, 318f, 326f, 363f, 399f, 435f, 472f, 477f, 530f, 583f, 636f, 690f, 698f, 776f, 853f, 931f, 1008f, 1040f, 1155f, 1271f, 1386f, 1502f, 2160f
    };
    /// <summary>
    /// Close to two thirds of NpcDamage01 after rounding: 14 becomes 9 and 168 becomes 112.
    /// </summary>
    public static float[] NpcDamage02 =
    {
        9f, 10f, 11f, 11f, 13f, 14f, 15f, 15f, 16f, 19f, 19f, 20f, 21f, 21f, 25f, 26f, 27f, 27f, 28f, 33f, 34f, 35f, 35f, 36f, 43f, 43f, 44f, 45f, 45f, 53f, 54f, 55f, 55f, 56f, 65f, 66f, 67f, 67f, 68f, 79f, 79f, 80f, 81f, 81f, 93f, 94f, 95f, 95f, 96f, 112f
    };
    public static float[] NpcBlood03 =
    {
        8f, 13f, 15f, 18f, 28f, 31f, 34f, 37f, 40f, 52f, 58f, 64f, 70f, 75f, 90f, 100f, 110f, 120f, 130f, 144f, 160f, 176f, 192f, 208f, 220f, 244f, 269f, 293f, 318f, 326f, 363f, 399f, 435f, 472f, 477f, 530f, 583f, 636f, 690f, 698f, 776f, 853f, 931f, 1008f, 1040f, 1155f, 1271f, 1386f, 1502f, 2160f
    };
    /// <summary>
    /// Close to half of NpcDamage01: 14 becomes 7 and 168 becomes 84.
    /// </summary>
    public static float[] NpcDamage03 =
    {
        7f, 8f, 8f, 9f, 10f, 11f, 11f, 12f, 12f, 14f, 15f, 15f, 16f, 16f, 19f, 20f, 20f, 21f, 21f, 25f, 26f, 26f, 27f, 27f, 32f, 33f, 33f, 34f, 34f, 40f, 41f, 41f, 42f, 42f, 49f, 50f, 50f, 51f, 51f, 59f, 60f, 60f, 61f, 61f, 70f, 71f, 71f, 72f, 72f, 84f
    };
    /// <summary>
    /// From the second entry on, these are close to twice NpcBlood01; for example 15 becomes 30 and
    /// 2160 becomes 4320.
    /// </summary>
    public static float[] NpcBlood04 =
    {
        400f, 27f, 30f, 37f, 56f, 62f, 69f, 75f, 81f, 104f, 116f, 128f, 139f, 151f, 179f, 199f, 219f, 239f, 259f, 288f, 320f, 352f, 384f, 416f, 440f, 489f, 538f, 587f, 636f, 653f, 725f, 798f, 871f, 943f, 955f, 1061f, 1167f, 1273f, 1379f, 1396f, 1551f, 1706f, 1862f, 2017f, 2079f, 2310f, 2541f, 2772f, 3003f, 4320f
    };
    /// <summary>
    /// Same values as NpcDamage01.
    /// </summary>
    public static float[] NpcDamage04 =
    {
        14f, 15f, 16f, 17f, 20f, 21f, 22f, 23f, 24f, 28f, 29f, 30f, 31f, 32f, 38f, 39f, 40f, 41f, 42f, 50f, 51f, 52f, 53f, 54f, 64f, 65f, 66f, 67f, 68f, 80f, 81f, 82f, 83f, 84f, 98f, 99f, 100f, 101f, 102f, 118f, 119f, 120f, 121f, 122f, 140f, 141f, 142f, 143f, 144f, 168f
    };
    /// <summary>
    /// Close to half of NpcBlood01: 13 becomes 7 and 2160 becomes 1080.
    /// </summary>
    public static float[] NpcBlood05 =
    {
        4f, 7f, 8f, 9f, 14f, 16f, 17f, 19f, 20f, 26f, 29f, 32f, 35f, 38f, 45f, 50f, 55f, 60f, 65f, 72f, 80f, 88f, 96f, 104f, 110f, 122f, 134f, 147f, 159f, 163f, 181f, 200f, 218f, 236f, 239f, 265f, 292f, 318f, 345f, 349f, 388f, 427f, 465f, 504f, 520f, 578f, 635f, 693f, 751f, 1080f
    };
    /// <summary>
    /// Boss blood grows far faster than boss damage, from 5000 to 360000 against 6 to 56 over the
    /// same eleven steps.
    /// </summary>
    public static float[] BossBlood01 =
    {
        5000f, 6230f, 11590f, 19920f, 31970f, 48890f, 72550f, 106080f, 155130f, 231010f, 360000f
    };
    public static float[] BossDamage01 =
    {
        6f, 7f, 9f, 13f, 17f, 21f, 27f, 33f, 39f, 47f, 56f
    };
}
