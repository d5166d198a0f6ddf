/*
 * Fills a popup from a PopupData: the title, the description and up to one command per button.
 * InitInfos must run before any click, because it builds mButtonCommandList, which the three click
 * handlers index into. Buttons that get no command are disabled and hidden, and the grid is then
 * laid out again.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupScreen : VMScreen
{
    public UILabel m_Title;
    public UILabel m_Description;
    public UIGrid m_ButtonGrid;
    public List<UIButton> m_ButtonList;
    public List<UILabel> m_ButtonLabelList;

    protected PopupData mData;
    private List<PopupData.PopupCommand> mButtonCommandList;

    public override void InitInfos(object aInfos)
    {
        base.InitInfos(aInfos);
        // mData is read without a check below, so aInfos is expected to be a PopupData.
        mData = aInfos as PopupData;
        if (m_Title != null)
        {
            m_Title.text = mData.Title;
        }
        if (m_Description != null)
        {
            m_Description.text = mData.Description;
        }

        InitializeButtons();
    }

    public void OnButton1Clicked()
    {
        // The count check makes a click on a button without a command do nothing.
        if (mButtonCommandList.Count >= 1 && mButtonCommandList[0] != null)
        {
            FunctionUtil.SafeInvoke(mButtonCommandList[0].Command);
        }
    }

    public void OnButton2Clicked()
    {
        if(mButtonCommandList.Count >= 2 && mButtonCommandList[1] != null)
        {
            FunctionUtil.SafeInvoke(mButtonCommandList[1].Command);
        }
    }

    public void OnButton3Clicked()
    {
        if(mButtonCommandList.Count >= 3 && mButtonCommandList[2] != null)
        {
            FunctionUtil.SafeInvoke(mButtonCommandList[2].Command);
        }
    }

    protected virtual void InitializeButtons()
    {
        int lButtonCommandCount = mData.CommandList.Count;
        mButtonCommandList = new List<PopupData.PopupCommand>(lButtonCommandCount);

        // Loops over the buttons rather than the commands; for example, with 3 buttons and 2
        // commands, buttons 0 and 1 get labels and button 2 is hidden, and commands beyond the
        // button count are ignored.
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            bool lHasCommand = i < lButtonCommandCount;

            if (lHasCommand)
            {
                PopupData.PopupCommand lCommand = mData.CommandList[i];
                mButtonCommandList.Add(lCommand);
                // m_ButtonLabelList needs an entry for each button that receives a command.
                m_ButtonLabelList[i].text = lCommand.ButtonLabel;
            }

            m_ButtonList[i].isEnabled = lHasCommand;
            m_ButtonList[i].gameObject.SetActive(lHasCommand);
        }

        if (m_ButtonGrid != null)
        {
            // Laid out again after the buttons have been shown or hidden.
            m_ButtonGrid.Reposition();
        }
    }
}
