/*
 * Finds the one-ring neighbours of a vertex position in raw mesh arrays, where v holds positions
 * and t holds triangles as index triples. Both finders first match each vertex whose position
 * approximately equals the given one, so split vertices at seams count as one point. They then
 * scan the triangles that contain a matched index and collect the other two corners, deduplicated
 * by position through isVertexExist. One finder returns indices and the other positions; the work
 * grows with vertex count times triangle count.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeshUtils : MonoBehaviour
{
    //this is used to find indexes that are n degrees away (tri triangles away)
    //so that these indexes can be assigned floating point smearing seperation
    //distances so as to simulate uneven collision surface
    #region findAdjacentNeighborIndexes
    public static List<int> findAdjacentNeighborIndexes(Vector3[] v, int[] t, Vector3 vertex)
    {
        List<int> indexes = new List<int>();
        List<Vector3> nVec = new List<Vector3>();
        // Holds the start offsets of triangles already used, so each triangle is read at most
        // once; its Contains check is itself a linear scan.
        List<int> checkedTriIndexes = new List<int>();
        int count = 0;
        for (int i = 0; i < v.Length; i ++)
        {
            // Compares each axis with Mathf.Approximately, so positions that differ only by float
            // noise still match.
            if (Mathf.Approximately(vertex.x, v[i].x) && Mathf.Approximately(vertex.y, v[i].y) && Mathf.Approximately(vertex.z, v[i].z))
            {
                int x = 0;
                int y = 0;
                bool isAdd = false;
                for (int j = 0; j < t.Length; j += 3)
                {
                    if (!checkedTriIndexes.Contains(j))
                    {
                        x = 0;
                        y = 0;
                        isAdd = false;
                        // The three checks are independent; if a triangle holds the index in more
                        // than one corner, the last matching check sets x and y.
                        if (i == t[j])
                        {
                            x = t[j + 1];
                            y = t[j + 2];
                            isAdd = true;
                        }
                        if (i == t[j + 1])
                        {
                            x = t[j];
                            y = t[j + 2];
                            isAdd = true;
                        }
                        if (i == t[j + 2])
                        {
                            x = t[j];
                            y = t[j + 1];
                            isAdd = true;
                        }
                        count ++;
                        if (isAdd)
                        {
                            //add to the checked index
                            checkedTriIndexes.Add(j);
                            // Deduplication is by position, not index: when two split vertices
                            // share a position, only the first index found for it is returned.
                            if (!isVertexExist(nVec, v[x]))
                            {
                                nVec.Add(v[x]);
                                indexes.Add(x);
                            }
                            if (!isVertexExist(nVec, v[y]))
                            {
                                nVec.Add(v[y]);
                                indexes.Add(y);
                            }
                            isAdd = false;
                        }
                    }
                }
            }
        }
        // Empty when no vertex matches or no triangle uses a match; t must hold whole triples, or
        // t[j + 1] or t[j + 2] throws at the end.
        return indexes;
    }
    #endregion

    #region findAdjacentNeighbors
    public static List<Vector3> findAdjacentNeighbors(Vector3[] v, int[] t, Vector3 vertex)
    {
        // Same scan as findAdjacentNeighborIndexes, but only positions are kept.
        List<Vector3> adjacentVertexes = new List<Vector3>();
        List<int> checkedTriIndexes = new List<int>();
        int count = 0;
        for (int i = 0; i < v.Length; i++)
        {
            // Seam duplicates of the vertex each add their own triangles, while the corners they
            // share collapse in the position check.
            if (Mathf.Approximately(vertex.x, v[i].x) && Mathf.Approximately(vertex.y, v[i].y) && Mathf.Approximately(vertex.z, v[i].z))
            {
                int x = 0;
                int y = 0;
                bool isAdd = false;
                for (int j = 0; j < t.Length; j += 3)
                {
                    if (!checkedTriIndexes.Contains(j))
                    {
                        x = 0;
                        y = 0;
                        isAdd = false;
                        if (i == t[j])
                        {
                            x = t[j + 1];
                            y = t[j + 2];
                            isAdd = true;
                        }
                        if (i == t[j + 1])
                        {
                            x = t[j];
                            y = t[j + 2];
                            isAdd = true;
                        }
                        if (i == t[j + 2])
                        {
                            x = t[j];
                            y = t[j + 1];
                            isAdd = true;
                        }
                        count ++;
                        if (isAdd)
                        {
                            //add to the checked index
                            checkedTriIndexes.Add(j);
                            // Order follows the triangle order in t, with each neighbour position
                            // listed at its first appearance.
                            if (!isVertexExist(adjacentVertexes, v[x]))
                            {
                                adjacentVertexes.Add(v[x]);
                            }
                            if (!isVertexExist(adjacentVertexes, v[y]))
                            {
                                adjacentVertexes.Add(v[y]);
                            }
                            isAdd = false;
                        }
                    }
                }
            }
        }
        return adjacentVertexes;
    }
    #endregion

    #region isVertexExist
    /// <summary>
    /// Linear search with per-axis Mathf.Approximately; a match ends the scan early.
    /// </summary>
    private static bool isVertexExist(List<Vector3> adjacentV, Vector3 v)
    {
        bool isExist = false;
        foreach (Vector3 vertex in adjacentV)
        {
            if (Mathf.Approximately(vertex.x, v.x) && Mathf.Approximately(vertex.y, v.y) && Mathf.Approximately(vertex.z, v.z))
            {
                //ignore the same vertex
                isExist = true;
                break;
            }
        }
        return isExist;
    }
    #endregion
}
