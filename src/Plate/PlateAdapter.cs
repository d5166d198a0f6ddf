/*
 * Exposes the plate menu to the rest of the program. It owns the current palette, template and
 * page. It turns button indices from the UI into ButtonType values through the template, then
 * raises a dedicated per-button event plus general pressed, hover and refresh events. Awake builds
 * the ButtonType-to-event table, copies the default palette and template, subscribes to the
 * scene's ViewerInteraction input and does the first refresh. Every change to palette, template or
 * page ends in RefreshUi, so PlateUi always redraws with the current trio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;

namespace Plate
{
	/// <summary>
	/// Contact point for external purposes
	/// </summary>
	public class PlateAdapter : UnityBehaviour
	{
		[SerializeField]
		private PaletteType defaultPalette;

		[SerializeField]
		private Template defaultTemplate;

		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		[SerializeField]
		private PlateUi plateUi;

		[SerializationOptions(RequireNotNull = true)]
		[SerializeField]
		private List<PaletteMapItem> palettes;

		[SerializeField]
		private DefaultPlateActions defaultActions;
		[SerializeField]
		private PlateButtonLocalization localization;

		public event Action<PlateRefreshEventArguments> PlateRefreshed;
		public event Action<ButtonHoverEventArguments> ButtonHovered; 
		public event Action<ButtonHoverEventArguments> ButtonHoverLost;
		public event Action<ButtonPressedEventArguments> ButtonPressed;
		public event Action InformationPressed;
		public event Action TimeControllerPressed;
		public event Action MutePressed;
		public event Action HomePressed;
		public event Action MinigamePressed;
		public event Action ExitPressed;
		public event Action ViewInArPressed;
		public event Action SelectLocationPressed;
		public event Action GotoArPressed;
		public event Action HelpPressed;
		public event Action ResetPressed;
		public event Action PoiPressed;
		public event Action ExploreIssPressed;

		private int page;
		private Palette palette;
		private Template template;

		/// <summary>
		/// Maps each ButtonType to a lambda that raises its dedicated event. It is filled once in
		/// Awake, and Invoke indexes it directly, so every button type a template can enable needs
		/// an entry here.
		/// </summary>
		private readonly Dictionary<ButtonType, Action> invoke = new Dictionary<ButtonType, Action>();

		/// <summary>
		/// SetPlateState(false) clears this flag; while it is false, Invoke, Hover and HoverLost
		/// return before looking up any button.
		/// </summary>
		private bool isActive = true; // General toggle buttons on/off
		public Palette Palette { get { return palette; } private set { palette = value; } }

		public Template Template
		{
			get
			{
				return template;
			}
			// Assigning a template always restarts at page 0 and redraws, so the old page number
			// can never point past the new template's pages.
			set
			{
				template = value;
				page = 0;
				RefreshUi();
			}
		}

		public int PageCount { get { return template.MaxNumPages; } }



		public bool IsShown { get { return plateUi.IsShown; } }

		public void ChangeFloorPlateType(FloorPlateType plateType)
		{
			plateUi.SetPlateType(plateType);
		}

		public void OnButtonPressed(int index)
		{
			Invoke(index);
		}

		public void OnButtonHover(int index)
		{
			Hover(index);
		}

		public void OnButtonHoverLost(int index)
		{
			HoverLost(index);
		}

		public void AlignWith(Transform target)
		{
			plateUi.AlignWith(target);
		}


		public void SetPalette(PaletteType type)
		{
			Palette = GetPalette(type);
			RefreshUi();
		}

		public void SetPlateState(bool isEnabled)
		{
			plateUi.SetCanvasState(isEnabled);
			isActive = isEnabled;
		}

		public void RefreshUi()
		{
			plateUi.Refresh(palette, template, page);
			PlateRefreshEventArguments args = new PlateRefreshEventArguments();
			FunctionUtil.SafeInvoke(PlateRefreshed, args);
		}

		public void ResetVisibility()
		{
			plateUi.ResetVisibility();
		}

		public void SetUserDesiresPlate(bool state)
		{
			plateUi.SetUserDesiresPlate(state);
		}

		/// <summary>
		/// Advances cyclically: with 2 pages, page 1 gives (1+1)%2 = 0. With a single page the
		/// result equals the current page, so nothing starts.
		/// </summary>
		public void ChangePage()
		{
			int nextPage = page;
			nextPage += 1;
			nextPage %= template.MaxNumPages;

			if (nextPage != page)
			{
				StartCoroutine(DelayChangePage(Template, nextPage));
			}
		}

		/// <summary>
		/// Plays the icon swap animation and waits 0.3 seconds before switching. If the template
		/// was replaced during the wait, its setter has already reset the page, so this stale
		/// target is dropped.
		/// </summary>
		private IEnumerator DelayChangePage(Template currentTemplate, int targetPage)
		{
			plateUi.PlaySwapAnimation();
			yield return new WaitForSeconds(0.3f);
			if (Template == currentTemplate)
			{
				page = targetPage;
				RefreshUi();
			}
		}

		/// <summary>
		/// The order matters to listeners. The dedicated event fires first, then the UI
		/// implementation reacts (StandingPlate hides after Information), then defaultActions runs.
		/// The general ButtonPressed event comes last. Disabled buttons do nothing.
		/// </summary>
		private void Invoke(int index)
		{
			if (!isActive) { return; }
			ButtonType type = Template.GetButtonType(index, page);
			if (Template.IsButtonEnabled(type))
			{

				invoke[type].Invoke();
				plateUi.OnButtonPressed(type);
				defaultActions.DoAction(this, type);
				ButtonPressedEventArguments args = new ButtonPressedEventArguments
				{
					ButtonType = type
				};
				FunctionUtil.SafeInvoke(ButtonPressed, args);
			}
		}

		private void Hover(int index)
		{
			if(!isActive) { return; }
			ButtonType type = Template.GetButtonType(index, page);
			if (Template.IsButtonEnabled(type))
			{
				FunctionUtil.SafeInvoke(ButtonHovered, new ButtonHoverEventArguments
				{
					Index = index,
					Type = type,
					Text = localization.GetStringForButton(type),
					PlateType = plateUi.PlateType
				});
			}
			
		}

		/// <summary>
		/// Unlike Hover, this fires even for disabled buttons, with empty text and no plate type
		/// set.
		/// </summary>
		private void HoverLost(int index)
		{
			if (!isActive) { return; }
			ButtonType type = Template.GetButtonType(index, page);
			FunctionUtil.SafeInvoke(ButtonHoverLost, new ButtonHoverEventArguments
			{
				Index = index,
				Type = type,
				Text = string.Empty
			});
		}

		/// <summary>
		/// Returns the first mapped palette of the given type. A type with no entry throws, which
		/// in Awake aborts the rest of the setup.
		/// </summary>
		private Palette GetPalette(PaletteType paletteType)
		{
			for (int i = 0; i < palettes.Count; i++)
			{
				PaletteMapItem item = palettes[i];
				if (item.Type == paletteType)
				{
					return item.palette;
				}
			}
			throw new ArgumentException("No button theme was found for type " + paletteType);
		}


		/// <summary>
		/// The invoke table is built before anything can press a button. Instantiate gives this
		/// adapter its own copies of the default palette and template, so runtime edits such as
		/// Template.EnableButton change only the copies.
		/// </summary>
		private void Awake()
		{
			CreateInvocationFunctions();
			palette =
				Instantiate(
					GetPalette(defaultPalette)) as Palette;
			template = Instantiate(defaultTemplate) as Template;
			BindToInteraction();
			RefreshUi();
		}

		private void BindToInteraction()
		{
			// Only the first ViewerInteraction found is used; with none in the scene, the adapter
			// receives no input.
			ViewerInteraction interaction = FindObjectOfType<ViewerInteraction>();
			if (interaction)
			{
				interaction.OnInput += InteractionOnOnInput;
			}
		}

		private void CreateInvocationFunctions()
		{
			invoke[ButtonType.Information] = () => FunctionUtil.SafeInvoke(InformationPressed);
			invoke[ButtonType.TimeController] = () => FunctionUtil.SafeInvoke(TimeControllerPressed);
			invoke[ButtonType.Mute] = () => FunctionUtil.SafeInvoke(MutePressed);
			invoke[ButtonType.Home] = () => FunctionUtil.SafeInvoke(HomePressed);
			invoke[ButtonType.Exit] = () => FunctionUtil.SafeInvoke(ExitPressed);
			invoke[ButtonType.Minigame] = () => FunctionUtil.SafeInvoke(MinigamePressed);
			invoke[ButtonType.ViewInAr] = () => FunctionUtil.SafeInvoke(ViewInArPressed);
			invoke[ButtonType.SelectLocation] = () => FunctionUtil.SafeInvoke(SelectLocationPressed);
			invoke[ButtonType.GotoAr] = () => FunctionUtil.SafeInvoke(GotoArPressed);
			invoke[ButtonType.Help] = () => FunctionUtil.SafeInvoke(HelpPressed);
			invoke[ButtonType.Reset] = () => FunctionUtil.SafeInvoke(ResetPressed);
			invoke[ButtonType.Poi] = () => FunctionUtil.SafeInvoke(PoiPressed);
			invoke[ButtonType.ExploreIss] = () => FunctionUtil.SafeInvoke(ExploreIssPressed);
		}

		private void InteractionOnOnInput(InteractionInfo interactionInfo)
		{
			if (plateUi)
			{
				PlateInputReturn ret = plateUi.OnInput(interactionInfo);
				CheckResetPages(ret);
			}
			
		}

		/// <summary>
		/// The UI implementation sets SetPageInstantly when the page must jump without the swap
		/// animation; for example, StandingPlate sets 0 each time it appears.
		/// </summary>
		private void CheckResetPages(PlateInputReturn ret)
		{
			if (ret.SetPageInstantly != null)
			{
				page = ret.SetPageInstantly.Value;
				RefreshUi();
			}
		}
	}
}
