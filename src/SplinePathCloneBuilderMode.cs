using UnityEngine;

/// <summary>
/// The different modes to use with the spline route clone builder tool
/// </summary>
public enum SplinePathCloneBuilderMode
{
    /// <summary>
    /// Clone each individual element along the spline
    /// </summary>
    CloneIndividual,
    /// <summary>
    /// Clone all elements to form a group along the spline
    /// </summary>
    CloneGroup
}
