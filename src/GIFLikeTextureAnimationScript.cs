using UnityEngine;


/**
 * The GIF image function sometimes contain legal issues on app store, so prepare this package rather than GIF loader.
 */
[RequireComponent(typeof(Renderer))]
public class GIFLikeTextureAnimationScript : MonoBehaviour
{
	public float _timeBetweenTextures = 0;
	
	public bool _looping = false;

	public Texture2D[] _switchingTextures;
	
	protected Material _currentMaterial;
	
	protected float _lastSwitchTime;
	
	protected int _currentIndex;



/// SCRIPT /// 

	void Start()
	{
		
	}

	void OnEnable()
	{
		// Changes sharedMaterial, so every renderer using that material switches textures too.
		_currentMaterial = renderer.sharedMaterial;
		
		_lastSwitchTime = Time.time;
		
		_currentIndex = 0;
		// The first texture shows at once; each interval then moves to the next.
		if (_switchingTextures.Length > 0)
			_currentMaterial.mainTexture = _switchingTextures[0];
	}
	
	void Update()
	{
		// Advancing by the interval instead of resetting to now keeps timing steady, and a long
		// frame is caught up one texture per frame.
		if (Time.time - _lastSwitchTime >= _timeBetweenTextures)
		{
			_lastSwitchTime += _timeBetweenTextures;
			
			_currentIndex += 1;
			
			if (_currentIndex >= _switchingTextures.Length)
			{
				if (_looping)
				{
					_currentIndex = 0;
				}
				else
				{
					// A non-looping animation stops on its last texture and stays off until
					// re-enabled.
					this.enabled = false;
					return;
				}
			}
			
			_currentMaterial.mainTexture = _switchingTextures[_currentIndex];
		}

	}
}
