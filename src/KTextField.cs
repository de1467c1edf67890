/*
 * Text input that adds a clear button whose visibility follows the editing state and a ViewMode
 * setting. LateUpdate polls each frame instead of using events. It clears the text when the button
 * was pressed, hides or shows the button when the text changes, and raises begin or end editing
 * when selection flips. The button is hidden whenever the text is empty.
 */
using UnityEngine;

public class KTextField : UIInput
{
    public enum ViewMode {
        Never,
        WhileEditing,
        UnlessEditing,
        Always
    }

    public ViewMode     clearButtonMode;
    public bool         clearsOnBeginEditing;
    public GameObject   clearButton;
    private bool        mSelectedBak;
    /// <summary>
    /// Set while the clear button is held down; LateUpdate reads it to clear the field.
    /// </summary>
    private bool        mIsFirstResponder;
    /// <summary>
    /// Text seen in the previous LateUpdate, used to detect changes; VisibleOrGone also treats an
    /// empty copy as nothing to clear.
    /// </summary>
    private string      mTextBak;

    public void Start()
    {
        if (clearButton != null)
        {
            // register listener
            UIEventListener outer = UIEventListener.Get(clearButton);
            outer.onPress = ClearButtonPressed;

            // not visible
            NGUITools.SetActive(clearButton, false);
        }
    }

    public void VisibleOrGone(bool IsBegin)
    {
        bool visible = false;
        // Never leaves visible false, because it has no case here.
        switch (clearButtonMode)
        {
            case ViewMode.Always:
                visible = true;
                break;
            case ViewMode.WhileEditing:
                visible = IsBegin;
                break;
            case ViewMode.UnlessEditing:
                visible = !IsBegin;
                break;
        }

        if (string.IsNullOrEmpty(mTextBak))
            visible = false;
        NGUITools.SetActive(clearButton, visible);
    }

    public void ClearWithFocus()
    {
        // Clearing keeps the field selected and drops the pressed flag, so one press clears the
        // text once.
        text = string.Empty;
        selected = true;
        mIsFirstResponder = false;
    }

    public void ClearButtonPressed(GameObject go, bool isPressed)
    {
        mIsFirstResponder = isPressed;
    }

    public void TextFieldBeginEditing()
    {
        // When clearsOnBeginEditing is set, gaining focus empties the text before the button is
        // updated.
        if (clearsOnBeginEditing)
            text = string.Empty;
        VisibleOrGone(true);
    }

    public void TextFieldEndEditing()
    {
        VisibleOrGone(false);
    }

    public void LateUpdate()
    {
        if (clearButton == null)
            return;

        // Runs before the change check, so a clear is seen this same frame and the button hides.
        if (mIsFirstResponder)
            ClearWithFocus();

        // text changed
        if (mTextBak != text)
        {
            mTextBak = text;
            VisibleOrGone(selected);
        }

        // selected state changed
        if (mSelectedBak != selected)
        {
            // Only real edges call the handlers: unselected to selected begins editing, selected
            // to unselected ends it.
            if (!mSelectedBak && selected)
                TextFieldBeginEditing();
            else if(mSelectedBak && !selected)
                TextFieldEndEditing();
            mSelectedBak = selected;
        }
    }
}
