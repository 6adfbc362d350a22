using UnityEngine;

/**
 * This is a base class of which custom menu groups will inherit (provided they
 * follow the required structure. The meat of functionality will be custom.
 **/
[RequireComponent(typeof(Animation))]
public class MenuGroupScript : MonoBehaviour {
	public bool _rememberTag;
	public MenuGroupScript _parentMenu;
	
	/// <summary>
	/// Starts as a tiny box at the origin so subclasses have non-empty bounds until they set their
	/// own.
	/// </summary>
	protected Vector3 _cameraOriginalPosition = Vector3.zero;
	protected Bounds _cameraBounds = new Bounds(Vector3.zero, new Vector3(0.01f,0.01f,0.01f));

	
	public bool RememberTag {
		get {
			return _rememberTag;
		}
		set {
			_rememberTag = value;
		}
	}
	
	public MenuGroupScript ParentMenu {
		get {
			return _parentMenu;
		}
		set {
			_parentMenu = value;
		}
	}
	
	public Vector3 CameraOriginalPosition {
		get {
			return _cameraOriginalPosition;
		}
		set {
			_cameraOriginalPosition = value;
		}
	}
	
	public Bounds CameraBounds {
		get {
			return _cameraBounds;
		}
		set {
			_cameraBounds = value;
		}
	}

	/// <summary>
	/// Enabling or disabling the component drives the enter and exit clips; both clips must exist
	/// on the Animation.
	/// </summary>
	public void OnEnable() {
		animation.Play("MenuGroupEnterScreen");
	}

	public void OnDisable() {
		animation.Play("MenuGroupExitScreen");
	}

	/// <summary>
	/// Only direct children are switched, despite the name of the deactivating counterpart.
	/// </summary>
	protected void ActivateObject() {
		for(int i=0; i<gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
	}

	protected void DesactivateRecursively() {
		for(int i=0; i<gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	// Sets an object to be passed down
	public virtual object Parameter {
		get;
		set;
	}
}
