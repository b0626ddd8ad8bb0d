/*
 * Holds a level's index, cost and lock flag, naming it after its index.
 */
using UnityEngine;

public class Level {
    public int index;
    public int cost;
    public string name;
    public bool locked;
    public Level(int _index, bool _locked, int _cost) {
        index = _index;
        name = _index.ToString();
        locked = _locked;
        cost = _cost;
    }
}
