/*
 * A click advances the plate adapter's page. After each plate refresh, the button is active only
 * when there is more than one page.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Plate
{
	public class ChangePageButton : UnityBehaviour, IPointerClickHandler
	{
		[SerializationOptions(RequireNotNull = true), SerializeField]
		private PlateAdapter plateAdapter;

		public void OnPointerClick(PointerEventData eventData)
		{
			plateAdapter.ChangePage();
		}

		private void Awake()
		{
			plateAdapter.PlateRefreshed += PlateAdapterOnPlateRefreshed;
		}

		private void PlateAdapterOnPlateRefreshed(PlateRefreshEventArguments plateRefreshEventArguments)
		{
			// A PageCount of 1 hides the button; 2 or more shows it.
			gameObject.SetActive(plateAdapter.PageCount > 1);
		}
	}
}
