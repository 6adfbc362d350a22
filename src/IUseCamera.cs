using UnityEngine;


public interface IUseCamera
{
    /// <summary>
    /// Searches through the parents to find a camera. Sets it if it finds it.  Used by OnMouseDown and so on.
    /// </summary>
    void SetCamera();
    /// <summary>
    /// Sets the camera directly, without searching the parents.
    /// </summary>
    void SetCamera( Camera c );
    Camera RenderCamera { get; set; }
}
