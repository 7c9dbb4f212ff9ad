/*
 * Loading modal. On Open it hands the map node to GameConfiguration, then a coroutine loads the
 * arena scene while it animates a progress bar and changes the stage captions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingSceneWindow : ModalWindow
{
	public Image _progressBar;

	private XmlNode _sceneRootNode;

	public static LoadingSceneWindow Create(XmlNode sceneRootNode)
	{
		LoadingSceneWindow window = UnityHelper.CreatePrefab("gui/modals/loadingSceneWindowPrefab").GetComponent<LoadingSceneWindow>();

		window._mainText.text = "Loading game.";
		window._sceneRootNode = sceneRootNode;

		return window;
	}

	private AsyncOperation _async;

	private float _startTime;
	/// <summary>
	/// Minimum time in seconds for the bar to fill, since progress is capped by elapsed time
	/// divided by this value.
	/// </summary>
	private float _interval = 2F;

	public override void Open()
	{
		base.Open();

		GameConfiguration._mapNode = _sceneRootNode;

		_progressBar.material.SetFloat("_progress", 0F);

		StartCoroutine(LoadSceneAsync(0.5F));
	}

	private IEnumerator LoadSceneAsync(float delay)
	{
		if(delay > 0F)
			yield return new WaitForSeconds(delay);

		// load level
		_async = SceneManager.LoadSceneAsync("arena", LoadSceneMode.Single);
		// Activation is held back until the loop ends, so the scene switch waits for both the load
		// and the minimum display time.
		_async.allowSceneActivation = false;

		_startTime = Time.time;

		float progress = 0;

		// While activation is blocked, Unity reports async progress only up to 0.9, so 0.9 marks a
		// finished load.
		while(progress < 0.9F)
		{
			float actTime = Time.time - _startTime;
			float ratio = actTime / _interval;

			// Progress is the lower of the time ratio and the load progress. After 1 s with the
			// load at 0.8, the ratio of 0.5 wins.
			progress = Mathf.Min(ratio, _async.progress);

			// Scaling by 1.11 maps 0.9 to about 1, which fills the bar.
			_progressBar.material.SetFloat("_progress", progress * 1.11F);

			if(progress < 0.3F)
				_mainText.text = "Forming landscape";
			else 
			if(progress < 0.6F)
                _mainText.text = "Planting trees";
			else
        	if(progress < 0.89F)
                _mainText.text = "Building cities";
        	else
        	if(progress < 1F)
                _mainText.text = "Spreading out resources";
			
            yield return null;
		}

		// allow switch to the scene
		_async.allowSceneActivation = true;
	}
};
