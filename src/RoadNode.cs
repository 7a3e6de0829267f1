/*
 * Defines JSON-serializable records for road models, obstacles, golds, gold rounds and triggers,
 * whose Pos and Rot go through Vector3Converter. RoadNode forms a tree of road sections: each node
 * links to its Parent and Children and keeps ElementsIndex, a flat list of itself and the nodes
 * registered below it, which FindTreeNode and GetArray read. RecusiveSetting rebuilds Parent links
 * and, with rescue set, fills the caller's index from its whole subtree. RegisterChildForSearch
 * and ReleaseChildForSearch keep every ancestor's index in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Newtonsoft.Json;


[Serializable]
public class RoadModelList
{
    public CityModel type;
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Pos {get; set;}
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Rot { get; set; }
}
[Serializable]
public class ObstaclesPos
{
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Pos { get; set; }
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Rot { get; set; }
    public int Index { get; set; }
    public string Name { get; set; }
    public int ObstacleType { get; set; }
}
[Serializable]
public class GoldsPos
{
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Pos { get; set; }
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Rot { get; set; }
    public int Index { get; set; }
    public string Name { get; set; }
    public int GoldType { get; set; }
}
[Serializable]
public class GoldsRoundPos
{
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Pos { get; set; }
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Rot { get; set; }
    public int Index { get; set; }
    public string Name { get; set; }
    public int GoldType { get; set; }
}
[Serializable]
public class TriggersPos
{
    [JsonConverter(typeof(Vector3Converter))]        
    public Vector3 Pos { get; set; }
    [JsonConverter(typeof(Vector3Converter))]
    public Vector3 Rot { get; set; }
    public int Index { get; set; }
    public int Attrib { get; set; }
    public string Name { get; set; }
    public int TriggerType { get; set; }
}



public class RoadNode
{
	public MapType map_type;
	public Road owner;
	public RoadStyle roadStyle;
	public int model_number;

	public RoadNode Parent;

	[JsonConverter(typeof(Vector3Converter))]
	public Vector3 position;
	[JsonConverter(typeof(Vector3Converter))]
	public Vector3 rotation;

    public List<RoadNode> Children { get; set; }
    public List<RoadNode> ElementsIndex { get; set; }
    public List<ObstaclesPos> Obstacles { get; set; }
    public List<GoldsPos> Golds { get; set; }
    public List<GoldsRoundPos> GoldRounds { get; set; }
    public List<TriggersPos> Triggers { get; set; }

    public List<RoadModelList> RoadModels { get; set; }

    /// <summary>
    /// True for LeftTurn, RightTurn, YTurn, FreeEnter and FreeOuter; IsYturn is the YTurn case
    /// alone.
    /// </summary>
    public bool IsTurn
    {
        get
        {
            if (roadStyle == RoadStyle.LeftTurn || roadStyle == RoadStyle.RightTurn ||  roadStyle == RoadStyle.YTurn || roadStyle == RoadStyle.FreeEnter || roadStyle == RoadStyle.FreeOuter)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsYturn
    {
        get
        {
            if (roadStyle == RoadStyle.YTurn)
            {
                return true;
            }
            return false;
        }
    }

    // Creates a new RoadNode.
    public RoadNode() { }
	/// <summary>
	/// The parameterless constructor leaves both lists null, but this one seeds ElementsIndex with
	/// the node itself. That lets FindTreeNode match the node, and ReleaseChildForSearch can never
	/// empty the list.
	/// </summary>
	public RoadNode(MapType type, RoadStyle style, int model_number) {
		this.map_type = type;
		this.roadStyle = style;
		this.model_number = model_number;
        this.Children = new List<RoadNode>();
        this.ElementsIndex = new List<RoadNode>();
        this.ElementsIndex.Add(this);
       
	}


    /// <summary>
    /// Sets each descendant's Parent before recursing into it. With rescue, each descendant is also
    /// registered in this node's index and its ancestors'. For example, root.RecusiveSetting(root,
    /// true) on root→A→B leaves root's index as root, A, B. Registration does not check for
    /// duplicates, so repeating the call adds the entries again, and Children must not be null.
    /// </summary>
    public void RecusiveSetting(RoadNode parent, bool rescue = false)
    {
        if(parent.Children.Count != 0)
        {
            foreach(RoadNode child in parent.Children)
            {
                child.Parent = parent;
                if (rescue == true)
                {
                    this.RegisterChildForSearch(child);
                    child.RecusiveSetting(child);
                    this.RecusiveSetting(child, rescue);
                }
                else
                {
                    this.RecusiveSetting(child);
                }
            }
        }
    }



    /// <summary>
    /// Adds node to this index and then to each ancestor's through Parent, so any ancestor can find
    /// it. Null is ignored, and a null index is first recreated holding this node.
    /// </summary>
    public void RegisterChildForSearch(RoadNode node)
    {
        if (this.ElementsIndex == null)
        {
            this.ElementsIndex = new List<RoadNode>();
            this.ElementsIndex.Add(this);

        }
        if (node != null)
        {
            this.ElementsIndex.Add(node);
            if (this.Parent != null)
            {
                this.Parent.RegisterChildForSearch(node);
               
            }

        }
    }

    public void ReleaseChildForSearch(RoadNode node)
    {
        // With fewer than two entries the method returns at once, so ancestors are not updated
        // either.
        if(this.ElementsIndex.Count < 2)
        {
            return;
        }

        if (node != null)
        {
            this.ElementsIndex.Remove(node);
            if (this.Parent != null)
            {
                this.Parent.ReleaseChildForSearch(node);
            }

        }
    }



    public RoadNode FindTreeNode(Func<RoadNode, bool> predicate)
    {
        // Searches only registered nodes, in insertion order, and returns null when none matches.
        return this.ElementsIndex.FirstOrDefault(predicate);
    }

    public RoadNode[] GetArray()
    {
        return this.ElementsIndex.ToArray();
    }
    

}
