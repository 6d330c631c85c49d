/*
 * Frame type that also carries an integer index, which it reads from the node's "index" key.
 */
using UnityEngine;

public class fcFrameTypeIndex : fcFrameType
{
    private int _index;

    public fcFrameTypeIndex(string name, SimpleJSON.JSONNode node) : base(name, node) { }

    public int p_index
    {
        get { return _index; }
        set { _index = value; }
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {
        // An empty node fails the load and leaves the index unchanged.
        if (node.Count == 0)
        {
            return false;
        }

        _index = node["index"].AsInt;

        return true;
    }
}
