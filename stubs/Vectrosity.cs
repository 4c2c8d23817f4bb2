// Stand-in for Vectrosity (vector lines): a line keeps its points; Draw draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    /// <summary>A 2-D line; it starts with two points at the origin.</summary>
    [Serializable]
    public class VectorLine
    {
        List<Vector2> points = new List<Vector2> { Vector2.zero, Vector2.zero };

        public List<Vector2> points2 { get { return points; } }

        public void Draw() { }
    }

    public class VectorObject2D : MonoBehaviour
    {
        public VectorLine vectorLine = new VectorLine();
    }
}
