using System;
using UnityEngine;

namespace MellaRix.Utilities
{
    /// <summary>
    /// The six directions along the world axes.
    /// </summary>
    public enum Direction
    {
        UP,
        DOWN,
        LEFT,
        RIGHT,
        FORWARD,
        BACK
    }

    /// <summary>
    /// The three coordinate axes.
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// The eight corners of a box: p/n is the positive or negative side of each axis.
    /// </summary>
    public enum BoundsPoints
    {
        XpYpZp,
        XpYnZp,
        XpYnZn,
        XpYpZn,
        XnYpZp,
        XnYnZp,
        XnYnZn,
        XnYpZn
    }

    /// <summary>
    /// Computes a file's hash as a hex string, blocking or on a worker thread.
    /// </summary>
    public interface IFileHash
    {
        string CalculateHash(string filePath);
        void CalculateHashAsync(string filePath, Action<string> callback);
    }

    /// <summary>
    /// Checks a character typed into an input field; returns the character to insert, or '\0' to
    /// reject it.
    /// </summary>
    public interface IInputValidator
    {
        char Validate(string text, int charIndex, char addedChar);
    }

    /// <summary>
    /// Draws a pointer ray up to its hit.
    /// </summary>
    public interface IRaycastVisualizer
    {
        void UpdateRay(Ray ray, RaycastHit raycastHit);
        void Show();
        void Hide();
    }
}
