/*
 * Tracks which page of a list of strings is shown. Its ContentChanged event is raised when the
 * page index or the current text changes. ChangeContentList resets to the first page, and NextPage
 * and PreviousPage move within bounds.
 */
using System;
using System.Collections.Generic;

public class Pages
{
    private int currentPageIndex = 0;
    private List<string> contentList;
    private string content;

    public string Content
    {
        get { return content; }
        private set
        {
            // Assigning the same text again raises no event.
            if (content != value)
            {
                content = value;
                FunctionUtil.SafeInvoke(ContentChanged, this);
            }
        }
    }

    public int CurrentPageIndex
    {
        get { return currentPageIndex; }
        private set
        {
            // Out-of-range and unchanged values are ignored. NextPage on the last page and
            // PreviousPage on the first do nothing.
            bool validChange = value != currentPageIndex && value >= 0 && value < contentList.Count;
            if (validChange)
            {
                currentPageIndex = value;
                RefreshContent();
                FunctionUtil.SafeInvoke(ContentChanged, this);
            }
        }
    }

    public event Action<Pages> ContentChanged;

    public bool IsLastPage
    {
        get { return CurrentPageIndex == PageCount - 1; }
    }

    public bool IsFirstPage
    {
        get { return CurrentPageIndex == 0; }
    }

    public int PageCount
    {
        get { return contentList == null ? 0 : contentList.Count; }
    }

    public void ChangeContentList(List<string> contentList)
    {
        this.contentList = contentList;
        // The index is reset without an event. On a null or empty list, Content keeps its previous
        // text.
        currentPageIndex = 0;
        if (contentList != null && contentList.Count > 0)
        {
            Content = contentList[0];
        }
    }

    public void NextPage()
    {
        CurrentPageIndex++;
    }
    public void PreviousPage()
    {
        CurrentPageIndex--;
    }

    private void RefreshContent()
    {
        Content = contentList[currentPageIndex];
    }
}
