/*
 * Offers a rewarded video. Yes asks API to show it and, on success, grants a swap or a search
 * depending on isSwap, then closes. No just closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIVideo : MonoBehaviour
{
	public Button btnYes;
	public Button btnNo;
	public bool isSwap;

	private void Start()
	{
		btnYes.onClick.AddListener(() =>
		{
			if (isSwap)
				API.Instance.ShowReward(CompleteVideoSwap);
			else
				API.Instance.ShowReward(CompleteVideoSearch);
		});
		btnNo.onClick.AddListener(() => { this.gameObject.SetActive(false); });
	}

	/// <summary>
	/// When check is false, the panel stays open so the player can try again or decline.
	/// </summary>
	private void CompleteVideoSwap(bool check)
	{
		if (check)
		{
			ManagerController.Ins.CompleteVideoSwap();
			this.gameObject.SetActive(false);
		}
	}

	private void CompleteVideoSearch(bool check)
	{
		if (check)
		{
			ManagerController.Ins.CompleteVideoSearch();
			this.gameObject.SetActive(false);
		}
	}
}
