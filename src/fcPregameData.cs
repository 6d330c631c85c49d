/*
 * Pregame setup keys for the tutorial, hero, slot number and stage, all plain integers.
 */
using UnityEngine;

public class fcPregameData
{
    public int _tutorial_key;
    public int _hero_key;
    public int _slot_num;
    public int _stage_key;
}
