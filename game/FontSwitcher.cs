/*
 * Chooses a font for the current device on the first call and caches it. It returns the platform's
 * own font when one is assigned, and DefaultFont otherwise.
 */
using UnityEngine;

public class FontSwitcher : MonoBehaviour {
  public Font iPhoneFont;
  public Font iPhone4Font;
  public Font iPadFont;
  public Font DefaultFont;
  
  private Font cachedFont;
  
  public virtual Font GetFont() {
    // The check uses Unity's object truthiness. If the chosen font is unset, nothing is cached,
    // and the choice runs again on every call.
    if( cachedFont ) return cachedFont;
    
    cachedFont = DefaultFont;
    
    int platform = Platform.GetPlatform();
    if( platform == Platform.iPhone )
    {
        if( iPhoneFont ) cachedFont = iPhoneFont;
    }
    else if( platform == Platform.iPhone4 )
    {
        if( iPhone4Font ) cachedFont = iPhone4Font;
    }
    else if( platform == Platform.iPad )
    {
        if( iPadFont ) cachedFont = iPadFont;
    }
    
    return cachedFont;
  }
}
