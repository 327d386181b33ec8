/// <summary>
/// Parameterless callback for signalling that an animation has finished.
/// </summary>
public delegate void AnimComplete();
