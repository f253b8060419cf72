/*
 * Abstract bases for immediate-mode UI pieces and their event handlers. Elements pick a font by
 * screen density, and handlers declare the events and the Bind, UnBind and UpdateView steps that
 * screen states call.
 */
using System;
using UnityEngine;

public abstract class ISampleAppUIElement
{
    #region PUBLIC_MEMBER_FUNCTIONS

    public virtual void Draw() {}

    #endregion // PUBLIC_MEMBER_FUNCTIONS


    #region PUBLIC_MEMBER_PROPERTIES

    // Font we wish to use
    public Font font
    {
        get {
            // The larger font is used on screens above 260 dpi and also on an exact 1200x1848
            // screen. Resources.Load runs on every read, so callers may want to cache the result.
            if (Screen.dpi > 260)
                return Resources.Load("SourceSansPro-Regular_big_xhdpi") as Font;
            if(Screen.height == 1848 && Screen.width == 1200)
                return Resources.Load("SourceSansPro-Regular_big_xhdpi") as Font;
            
			return Resources.Load("SourceSansPro-Regular") as Font;
		}
    }

    // The height of this element
    public virtual float Height { get { return 0f; } set { } }

    // The width of this element
    public virtual float Width { get { return 0f; } set { } }

    #endregion // PUBLIC_MEMBER_PROPERTIES
}

public abstract class ISampleAppUIEventHandler : MonoBehaviour
{
    public abstract event Action CloseView;
    #pragma warning disable 67
    public abstract event Action GoToAboutPage;
    #pragma warning restore 67

    /// <summary>
    /// Bind can be used to register events and listeners
    /// </summary>
    public abstract void Bind();
    
    /// <summary>
    /// UnBind can be used to unregister events and listeners
    /// </summary>
    public abstract void UnBind();

    /// <summary>
    /// Update will be called whenever the your UI state is being updated
    /// </summary>
    /// <param name='tf'>
    /// True, if comming back from another state
    /// False, if this is the first time the UI state will present
    /// </param>
    public abstract void UpdateView(bool tf);

    public abstract void TriggerAutoFocus();
}
