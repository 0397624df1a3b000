/*
 * Static mesh smoothing over vertex positions and a triangle index array. laplacianFilter moves
 * each vertex to the mean of its neighbours. hcFilter runs that pass and then pulls the result
 * back toward the input using weighted differences. MeshUtils looks up the neighbours for each
 * vertex position.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmoothFilter : MonoBehaviour {

    public static Vector3[] laplacianFilter(Vector3[] sv, int[] t)
    {
        Vector3[] smoothVertices = new Vector3[ sv.Length ];

        List <Vector3> neighbors = new List<Vector3>();
        float avg_x = 0, avg_y = 0, avg_z = 0;
        for (int i = 0; i < sv.Length; i++)
        {
            neighbors = MeshUtils.findAdjacentNeighbors(sv, t, sv[i]);
            if (neighbors.Count == 0)
                continue;
            avg_x = 0;
            avg_y = 0;
            avg_z = 0;
            for (int j = 0; j < neighbors.Count; j++)
            {
                avg_x += neighbors[j].x;
                avg_y += neighbors[j].y;
                avg_z += neighbors[j].z;
            }
            // For example, neighbours at x = 0, 2 and 4 give x = 6 / 3 = 2.
            smoothVertices[i].x = avg_x / neighbors.Count;
            smoothVertices[i].y = avg_y / neighbors.Count;
            smoothVertices[i].z = avg_z / neighbors.Count;
        }

        return smoothVertices;
    }

    public static Vector3[] hcFilter(Vector3[] sv, Vector3[] pv, int[] t, float alpha, float beta)
    {
        Vector3[] smoothVertices = new Vector3[sv.Length];
        Vector3[] b = new Vector3[sv.Length];

        smoothVertices = laplacianFilter(sv, t);

        for (int i = 0; i < smoothVertices.Length; i++)
        {
            // b holds how far the smoothed point drifted from a blend of pv and sv; with alpha
            // 0.5, pv.x 0, sv.x 2 and smoothed x 3, b.x = 3 - (0 * 0.5 + 2 * 0.5) = 2.
            b[i].x = smoothVertices[i].x - (alpha * pv[i].x + (1 - alpha) * sv[i].x);
            b[i].y = smoothVertices[i].y - (alpha * pv[i].y + (1 - alpha) * sv[i].y);
            b[i].z = smoothVertices[i].z - (alpha * pv[i].z + (1 - alpha) * sv[i].z);
        }

        List <int> adjacentNeighbors = new List<int>();
        float avg_x = 0, avg_y = 0, avg_z = 0;

        for (int i = 0; i < b.Length; i++)
        {
            adjacentNeighbors.Clear();
            adjacentNeighbors = MeshUtils.findAdjacentNeighborIndexes(sv, t, sv[i]);
            avg_x = 0;
            avg_y = 0;
            avg_z = 0;
            for (int j = 0; j < adjacentNeighbors.Count; j++)
            {
                avg_x += b[adjacentNeighbors[j]].x;
                avg_y += b[adjacentNeighbors[j]].y;
                avg_z += b[adjacentNeighbors[j]].z;
            }
            // Subtracts beta times the vertex's own drift plus (1 - beta) times the mean drift of
            // its neighbours, so each correction is shared with adjacent vertices.
            smoothVertices[i].x -= beta * b[i].x + (1 - beta) / (adjacentNeighbors.Count) * avg_x;
            smoothVertices[i].y -= beta * b[i].y + (1 - beta) / (adjacentNeighbors.Count) * avg_y;
            smoothVertices[i].z -= beta * b[i].z + (1 - beta) / (adjacentNeighbors.Count) * avg_z;
        }

        return smoothVertices;
    }
}
