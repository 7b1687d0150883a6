 /*
  * Picks a background colour from the current level and fades every background texture, the
  * backdrop plate and the camera background toward it. setBGColor chooses among fifteen inspector
  * colours and, when the target changes, sets fadeEndColor and turns on fadeColor. FixedUpdate
  * then moves the first texture's RGB a step toward the target on each physics tick and copies the
  * result to every texture, the plate and the camera. The fade stops once the first texture
  * matches the target exactly.
  */
 using System.Collections.Generic;
using UnityEngine;

public class BackgroundManagerScript : MonoBehaviour
{
  public GameLogic GL;

  public List<UITexture> backgroundTextures;
  public UITexture bgplate;
  public UISprite azHider;
  public Camera mainCam;

  public Color32 color1;
  public Color32 color2;
  public Color32 color3;
  public Color32 color4;
  public Color32 color5;
  public Color32 color6;
  public Color32 color7;
  public Color32 color8;
  public Color32 color9;
  public Color32 color10;
  public Color32 color11;
  public Color32 color12;
  public Color32 color13;
  public Color32 color14;
  public Color32 color15;

  public int color1Start;
  public int color2Start;
  public int color3Start;
  public int color4Start;
  public int color5Start;
  public int color6Start;
  public int color7Start;
  public int color8Start;
  public int color9Start;
  public int color10Start;
  public int color11Start;
  public int color12Start;
  public int color13Start;
  public int color14Start;
  public int color15Start;

  public bool fadeColor = false;
  public Color fadeEndColor;
  /// <summary>
  /// Channel change per second in 0..1 colour units; at 1.1 a full black-to-white change on one
  /// channel takes about 0.91 seconds.
  /// </summary>
  public float fadeSpeed = 1.1f;

  private bool initialized = false;

  /// <summary>
  /// Call once GL.currentLevel is set; the visible fade is started by the setBGColor call at the
  /// end.
  /// </summary>
  public void InitiateBG ()
  {
    Color32 myColor;
    if (GL.currentLevel < color2Start)
    {
      myColor = color1;
    }
    else if (GL.currentLevel < color3Start)
    {
      myColor = color2;
    }
    else if (GL.currentLevel < color4Start)
    {
      myColor = color3;
    }
    else if (GL.currentLevel < color5Start)
    {
      myColor = color4;
    }
    else if (GL.currentLevel < color6Start)
    {
      myColor = color5;
    }
    else if (GL.currentLevel < color7Start)
    {
      myColor = color6;
    }
    else if (GL.currentLevel < color8Start)
    {
      myColor = color7;
    }
    else if (GL.currentLevel < color9Start)
    {
      myColor = color8;
    }
    else if (GL.currentLevel < color10Start)
    {
      myColor = color9;
    }
    else if (GL.currentLevel < color11Start)
    {
      myColor = color10;
    }
    else if (GL.currentLevel < color12Start)
    {
      myColor = color11;
    }
    else if (GL.currentLevel < color13Start)
    {
      myColor = color12;
    }
    else if (GL.currentLevel < color14Start)
    {
      myColor = color13;
    }
    else if (GL.currentLevel < color15Start)
    {
      myColor = color14;
    }
    else
    {
      myColor = color15;
    }
    setBGColor ();
  }

  public void FixedUpdate ()
  {
    if (fadeColor)
    {
      // The first texture is taken as the current colour, so the list must not be empty; every
      // texture receives the same RGB, so they stay matched.
      Color currentColor = backgroundTextures [0].color;
      // Exact float equality; the last step and the snaps below make this comparison true.
      if (currentColor.r == fadeEndColor.r && currentColor.g == fadeEndColor.g && currentColor.b == fadeEndColor.b)
      {
        fadeColor = false;
      }
      else
      {

        float red;
        if (currentColor.r < fadeEndColor.r)
        {
          // Moves each channel a fixed step per second toward the target, the last step only as
          // far as the target.
          red = Mathf.Clamp(fadeSpeed * Time.deltaTime, 0f, fadeEndColor.r - currentColor.r);
        }
        else if (currentColor.r > fadeEndColor.r)
        {
          // For a falling channel the clamp range is negative and stops at the target: r 0.5,
          // target 0.2 and a step of 1.1 × 0.02 give −0.022.
          red = Mathf.Clamp(-fadeSpeed * Time.deltaTime, fadeEndColor.r - currentColor.r, 0f);
        }
        else
        {
          red = 0f;
        }
        float green;
        if (currentColor.g < fadeEndColor.g)
        {
          green = Mathf.Clamp(fadeSpeed * Time.deltaTime, 0f, fadeEndColor.g - currentColor.g);
        }
        else if (currentColor.g > fadeEndColor.g)
        {
          green = Mathf.Clamp(-fadeSpeed * Time.deltaTime, fadeEndColor.g - currentColor.g, 0f);
        }
        else
        {
          green = 0f;
        }
        float blue;
        if (currentColor.b < fadeEndColor.b)
        {
          blue = Mathf.Clamp(fadeSpeed * Time.deltaTime, 0f, fadeEndColor.b - currentColor.b);
        }
        else if (currentColor.b > fadeEndColor.b)
        {
          blue = Mathf.Clamp(-fadeSpeed * Time.deltaTime, fadeEndColor.b - currentColor.b, 0f);
        }
        else
        {
          blue = 0f;
        }
        // Alpha is fixed at 1 here; the textures below keep their own alpha.
        Color newColor = new Color((currentColor.r + red), (currentColor.g + green), (currentColor.b + blue), 1f);
        // If a step was too small to change the float, the channel snaps straight to the target so
        // the fade cannot stall short of it.
        if (newColor.r == currentColor.r && newColor.r != fadeEndColor.r)
        {
          newColor = new Color(fadeEndColor.r, newColor.g, newColor.b, newColor.a);
        }
        if (newColor.g == currentColor.g && newColor.g != fadeEndColor.g)
        {
          newColor = new Color(newColor.r, fadeEndColor.g, newColor.b, newColor.a);
        }
        if (newColor.b == currentColor.b && newColor.b != fadeEndColor.b)
        {
          newColor = new Color(newColor.r, newColor.g, fadeEndColor.b, newColor.a);
        }

        for (int i = 0; i < backgroundTextures.Count; i++)
        {
          // Same step as newColor but keeps each texture's alpha; the snaps repeat so every
          // texture matches newColor's RGB.
          Color textureColor = new Color((currentColor.r + red), (currentColor.g + green), (currentColor.b + blue),backgroundTextures[i].color.a);
          if (textureColor.r == currentColor.r && textureColor.r != fadeEndColor.r)
          {
            textureColor = new Color(fadeEndColor.r, textureColor.g, textureColor.b,textureColor.a);
          }
          if (textureColor.g == currentColor.g && textureColor.g != fadeEndColor.g)
          {
            textureColor = new Color(textureColor.r, fadeEndColor.g, textureColor.b, textureColor.a);
          }
          if (textureColor.b == currentColor.b && textureColor.b != fadeEndColor.b)
          {
            textureColor = new Color(textureColor.r, textureColor.g, fadeEndColor.b, textureColor.a);
          }
          backgroundTextures [i].color = textureColor;
        }

        // The camera gets zero alpha, while the plate keeps its current alpha.
        Color cameraColor = new Color(newColor.r, newColor.g, newColor.b, 0f);
        mainCam.backgroundColor = cameraColor;
        Color plateColor = new Color(newColor.r, newColor.g, newColor.b, bgplate.alpha);
        bgplate.color = plateColor;
      }
    }
  }
  
  
  public void setBGColor ()
  {
    // Colours repeat every 45 levels, three levels each: level 50 gives 5 in the cycle, which is
    // below 6 and picks color2. A negative level gives a negative remainder and falls to color1.
    int levelInCycle = GL.currentLevel % 45;
    Color32 c32;  
    if (levelInCycle < 3)
    {
      c32 = color1;
    }
    else if (levelInCycle < 6)
    {
      c32 = color2;
    }
    else if (levelInCycle < 9)
    {
      c32 = color3;
    }
    else if (levelInCycle < 12)
    {
      c32 = color4;
    }
    else if (levelInCycle < 15)
    {
      c32 = color5;
    }
    else if (levelInCycle < 18)
    {
      c32 = color6;
    }
    else if (levelInCycle < 21)
    {
      c32 = color7;
    }
    else if (levelInCycle < 24)
    {
      c32 = color8;
    }
    else if (levelInCycle < 27)
    {
      c32 = color9;
    }
    else if (levelInCycle < 30)
    {
      c32 = color10;
    }
    else if (levelInCycle < 33)
    {
      c32 = color11;
    }
    else if (levelInCycle < 36)
    {
      c32 = color12;
    }
    else if (levelInCycle < 39)
    {
      c32 = color13;
    }
    else if (levelInCycle < 42)
    {
      c32 = color14;
    }
    else
    {
      c32 = color15;
    }
    // Color32 converts to 0..1 floats (255 becomes 1), matching the scale of fadeEndColor.
    Color c = c32;
    // A fade starts only when the RGB target changes, so repeated calls at the same colour do
    // nothing; alpha is not compared.
    if ((fadeEndColor.r != c.r) || (fadeEndColor.g != c.g) || (fadeEndColor.b != c.b))
    {
      this.fadeEndColor = c32;
      this.fadeColor = true;
    }
  }
}
