using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuNavigationScript : MonoBehaviour {
	public List<MenuGroupScript> _previousMenus;
	
	public int _maxHistory;
	public MenuGroupScript _currentMenu;
	public MenuGroupScript _homeMenu;
	
	public ClickablePlaneScript _backButton;
	public ClickablePlaneScript _homeButton;
	public ClickablePlaneScript _confirmYesButton;
	public ClickablePlaneScript _confirmNoButton;
	public GameObject _confirmScreen;
	
	public bool _backIsParent = true;
	public float _waitSeconds = 0.8f;
	
	// Static
	private static string _lastMenu = string.Empty;
	public static string LastMenu {
		get {
			return _lastMenu;
		}
		set {
			_lastMenu = value;
		}
	}
	
	private static MenuNavigationScript _instance;
	public static MenuNavigationScript Instance {
		get {
			if(_instance == null) {
				// With no navigator in the scene, one is added on a new GameObject; the
				// constructor assigns the instance.
				new GameObject("MenuNavigation").AddComponent<MenuNavigationScript>();
			}
			return _instance;
		}
		set {
			_instance = value;
		}
	}

	private MenuNavigationScript() {
		_instance = this;
	}

	public void Start() {
		_previousMenus = new List<MenuGroupScript>();
		
		if(_backButton != null) {
			_backButton.ClickedUp += delegate {
				// In parent mode, or with empty history, back goes to the parent menu, which does
				// nothing when that parent is null.
				if(_backIsParent || _previousMenus.Count==0) {
					StartCoroutine(ActivateMenuCoroutine(_currentMenu.ParentMenu));
				} else {
					StartCoroutine(ActivateMenuCoroutine(_previousMenus[_previousMenus.Count-1]));
				}
			};
		}
		
		if(_homeButton != null) {
			_homeButton.ClickedUp += delegate {
				StartCoroutine(ActivateMenuCoroutine(_homeMenu));
			};
		}
		
		// Start on the last remembered menu
		if(!_lastMenu.Equals(string.Empty)) {
			// The remembered name is looked up by GameObject name; a name missing from this scene
			// keeps the inspector's menu.
			GameObject lastMenuObject = GameObject.Find(_lastMenu);
			if(lastMenuObject != null) {
				_currentMenu = lastMenuObject.GetComponent<MenuGroupScript>();
			}
		}
		if(_currentMenu != null) {
			ActivateMenu(_currentMenu);
		}
	}

	public void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			StartCoroutine(ActivateMenuCoroutine(_currentMenu.ParentMenu));
		}
	}

	// Change the current menu
	public void ActivateMenu(MenuGroupScript mgs) {
		StartCoroutine(ActivateMenuCoroutine(mgs));
	}
	
	private IEnumerator ActivateMenuCoroutine(MenuGroupScript mgs)
	{
		if(mgs != null) {
			// The old menu, if any, is disabled before the wait so its exit clip plays during
			// waitSeconds.
			if(_currentMenu != null) {
				_currentMenu.enabled = false;
			}
			if(!_backIsParent && _previousMenus.Count > 0) {
				// Going back to the newest history entry pops it; any other target pushes the
				// current menu, trimming the oldest first so the list stays near maxHistory.
				if(_previousMenus[_previousMenus.Count-1]!= mgs) {
					if(_previousMenus.Count > _maxHistory) {
						_previousMenus.RemoveRange(0,_previousMenus.Count-_maxHistory);
					}					
					_previousMenus.Add(_currentMenu);
				} else {
					_previousMenus.RemoveAt(_previousMenus.Count-1);
				}
			} else if(!_backIsParent) {
				_previousMenus.Add(_currentMenu);
			}
			_currentMenu = mgs;
			// The new menu is only enabled after this delay, so its entrance follows the exit of
			// the previous one.
			yield return new WaitForSeconds(_waitSeconds);
			if(_currentMenu.RememberTag) {
				LastMenu = _currentMenu.name;
			}
			
	        // Don't render back/home button if we're at the start menu
	        if (_currentMenu._parentMenu == null) {
	            // A button left unassigned is skipped, as in Start.
	            if(_backButton != null) SetActiveButton(_backButton.gameObject, false);
	            if(_homeButton != null) SetActiveButton(_homeButton.gameObject, false);
	        }
			else {
				if(_homeButton != null) SetActiveButton(_homeButton.gameObject, true);
	        	if(_backButton != null) SetActiveButton(_backButton.gameObject, true);
			}
			
			// Activate the current menu, finally
			_currentMenu.enabled = true;
			
			yield return true;
		}
		yield return false;
	}

	/**
	 * Utility function that enables or disables a specific GameObject's Renderer or PackedSprite
	 * Support for buttons and components that are also apart of PackedSpriteS
	 **/
	private static void SetActiveButton(GameObject elt, bool b)
	{
		if (elt.renderer != null) {
		    if (b) { // When rendering buttons
		        // A button already visible and not animating is left alone, so repeated calls do
		        // not restart its entrance.
		        if (!elt.renderer.enabled || (elt.animation != null && elt.animation.isPlaying)) {
		            if (elt.animation != null && elt.animation["buttonEntrance"]!=null) {
		                elt.animation.Play("buttonEntrance");
		            }
		            else {
		                elt.renderer.enabled = b;
						
						Renderer[] children = elt.GetComponentsInChildren<Renderer>();
	                    if(children != null) {
	                        foreach(Renderer rendChild in children) { rendChild.enabled = b; }
	                    }
						
		                if (elt.animation != null) {
		                    elt.animation.Stop();
		                }
		            }
		        }
		    } else if (!b) { // Removing buttons
		        if (elt.renderer.enabled || (elt.animation != null && elt.animation.isPlaying)) {
		            if (elt.animation != null && elt.animation["buttonExit"]!=null) {
		                elt.animation.Play("buttonExit");
		            }
		            else {
		                elt.renderer.enabled = b;
						
						Renderer[] children = elt.GetComponentsInChildren<Renderer>();
	                    if(children != null) {
	                        foreach(Renderer rendChild in children) { rendChild.enabled = b; }
	                    }
						
		                if (elt.animation != null) {
		                    elt.animation.Stop();
		                }
		            }
		        }
		    }
		} else if(elt.GetComponent<PackedSprite>()) {
			elt.GetComponent<PackedSprite>().gameObject.SetActive(b);
		}
		
		// The click handler is switched with visibility so hidden buttons cannot be pressed.
		ClickablePlaneScript cps = elt.GetComponent<ClickablePlaneScript>();
		if(cps != null) {
			cps.enabled = b;
		}
	}
}
