/*
 * Pairs an integer id with the RectTransform of its box.
 */
using UnityEngine;

public struct ProjectBox
{
    public int id;
    public RectTransform box;
}
