/*
 * Draws and drives a custom scrollbar control that holds a value between MinValue and MaxValue and
 * can lie horizontally or vertically. Each redraw goes through DrawTrack, which paints the border
 * and end arrows, then the gradient channel filled up to the thumb, then the thumb image. Each
 * step opens its own Graphics through CreateGraphics, and DrawTrack records the thumb's pixel
 * position for hit testing. Mouse handlers move an offset from the minimum by dragging the thumb,
 * clicking the track or pressing an arrow, and for arrows a timer keeps stepping until the button
 * is released. Drags and track clicks change only the offset; the public value catches up on
 * mouse-up, which also raises ValueChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace cbar
{
  public class CBar : System.Windows.Forms.UserControl
  {

    //UserControl overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
      // disposing is true only for an explicit Dispose call; components holds Timer1, so the
      // repeat timer is disposed along with it.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Raised with no arguments from OnMouseUp after the value is committed, so subscribers read
    /// Value to learn the new position.
    /// </summary>
    public delegate void ValueChangedEventHandler();
    public event ValueChangedEventHandler ValueChanged;

    //layout of scrollbar
    public enum BarLayout
    {
      Horizontal,
      Vertical
    }

    //draw colors of normal
    private struct ColorARGB // 1 byte allocated for each color.
    {
      public byte bAlpha;
      public byte bRed;
      public byte bGreen;
      public byte bBlue;
    }

    //arrow bitmap size
    private byte BitmapHeight = 12;
    /// <summary>
    /// Together with BitmapHeight, this is the pixel size of one arrow button. ScrollbarLayout
    /// swaps them to 12 wide and 25 high for vertical layout, and the drawing and hit-test
    /// arithmetic all derive from these two values.
    /// </summary>
    private byte BitmapWidth = 25;

    //properties decalre
    private long m_nMaxValue = 100;
    private long m_nMinValue = 0;
    /// <summary>
    /// m_nRealValue is the public value in MinValue..MaxValue; m_nValue is its offset from
    /// MinValue, 0..MaxValue-MinValue, which all drawing and mouse arithmetic use. They are kept as
    /// m_nRealValue = m_nValue + m_nMinValue, but a drag moves only m_nValue until mouse-up.
    /// </summary>
    private long m_nRealValue = 0;
    private long m_nValue;
    private long m_nLargeChange;

    //draw color properties
    //track border color
    private Color m_cBorderColor = Color.White;
    //right channel color
    private Color m_cRightChannelBeginColor = Color.Honeydew;
    private Color m_cRightChannelEndColor = Color.Gray;
    //left channel color
    private Color m_cLeftChannelBeginColor = Color.Green;
    private Color m_cLeftChannelEndColor = Color.White;
    //thumb bar color
    private Color m_cThumbFillColor = Color.Blue;
    private Color m_cThumbRectColor = Color.LightYellow;
    //thumb left arrow bitmap
    private Bitmap m_imgLeftImage;
    private Bitmap m_imgRightImage;
    private Bitmap thumbImage;

    //Position of thumb for detectting mouse positon
    private float m_fThumbLeft = 26.0F;
    /// <summary>
    /// m_fThumbLeft above holds the thumb's leading pixel edge as last drawn (x when horizontal, y
    /// when vertical), and OnMouseMove tests the pointer against it. The two flags mark hover and a
    /// left-button press on the thumb, which together turn moves into drags.
    /// </summary>
    private bool m_bMouseOnThumb;
    private bool m_bMouseDown;
    /// <summary>
    /// Direction for the auto-repeat timer, set by an arrow press in OnMouseDown.
    /// </summary>
    private bool m_bDecreasing;
    private BarLayout m_BarLayout = BarLayout.Horizontal;
    private Size m_sBitmapSize;

    /// <summary>
    /// Win32 Sleep blocks the calling thread; OnMouseDown uses it to pause half a second before
    /// auto-repeat starts.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32", EntryPoint = "Sleep", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
    private static extern void Sleep(uint dwMilliseconds);


    private IContainer components;
    private System.Timers.Timer Timer1;

    public CBar()
    {
      // Frees the arrow bitmaps when the control is disposed.
      Disposed += CBar_Disposed;

      m_nValue = m_nRealValue - m_nMinValue;
      // The offset and the default step come from the field initializers: with 0..100 the offset
      // is 0 and LargeChange is round(100 / 10.0) = 10.
      m_nLargeChange = (long)Math.Round((m_nMaxValue - m_nMinValue) / 10.0);
      m_sBitmapSize = new Size(BitmapWidth, BitmapHeight);

      InitializeComponent();
      // Opaque means the background is never erased and every draw must cover the whole control.
      // ResizeRedraw repaints on any size change.
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.Opaque, true);
    }
    
    //Required by the Windows Form Designer
    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CBar));
      this.components = new System.ComponentModel.Container();
      this.Timer1 = new System.Timers.Timer();
      this.components.Add(this.Timer1);
      ((System.ComponentModel.ISupportInitialize)(this.Timer1)).BeginInit();
      //
      //Timer1
      //
      this.Timer1.Interval = 70;
      this.Timer1.SynchronizingObject = this;
      this.Timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.Timer1_Elapsed);
      //
      //MyBase
      //
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = (bool)(resources.GetObject("$this.AutoScroll") ?? false);
      this.AutoScrollMargin = (System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin") ?? System.Drawing.Size.Empty);
      this.AutoScrollMinSize = (System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize") ?? System.Drawing.Size.Empty);
      this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
      this.Cursor = Cursors.Hand;
      this.Enabled = (bool)(resources.GetObject("$this.Enabled") ?? false);
      this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
      this.ImeMode = (System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode") ?? 0);
      this.Location = (System.Drawing.Point)(resources.GetObject("$this.Location") ?? System.Drawing.Point.Empty);
      this.Name = "CBar";
      this.RightToLeft = (System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft") ?? 0);
      this.Size = (System.Drawing.Size)(resources.GetObject("$this.Size") ?? System.Drawing.Size.Empty);
      ((System.ComponentModel.ISupportInitialize)(this.Timer1)).EndInit();

    }

    //convert colorValue to colorArgn
    private ColorARGB GetARGB(Color inColor)
    {
      int intColor = inColor.ToArgb();
      ColorARGB colorARGB;
      // ToArgb packs the color as 0xAARRGGBB, so each shift-and-mask lifts one byte; Color.Blue
      // gives 0xFF0000FF, i.e. alpha 255, red 0, green 0, blue 255.
      colorARGB.bBlue = (byte)(intColor & 0xFF);
      colorARGB.bGreen = (byte)((intColor >> 8) & 0xFF);
      colorARGB.bRed = (byte)((intColor >> 16) & 0xFF);
      colorARGB.bAlpha = (byte)((intColor >> 24) & 0xFF);
      return colorARGB;
    }

    //get value of thumb position
    private float CalValue()
    {
      // Maps the offset linearly onto the track between the arrows, leaving room for the thumb.
      // Horizontal with Width 200, range 0..100 and offset 50 gives 25 + 1 + (200 - 75 - 2) * 50 /
      // 100 = 87.5. Vertical runs bottom to top: with Height 200 and BitmapHeight 25, offset 0
      // gives 148 and offset 100 gives 21.
      if (m_BarLayout == BarLayout.Horizontal)
        return (float)(BitmapWidth + 1d + ((Width - BitmapWidth * 3 - 2) * m_nValue) / (double)(m_nMaxValue - m_nMinValue));
      else if (m_BarLayout == BarLayout.Vertical)
        return (float)(Height - (2 * BitmapHeight + 2d + ((Height - BitmapHeight * 3 + 2) * m_nValue) / (double)(m_nMaxValue - m_nMinValue)));
      else
        return 0;
    }

    //contruct scrollbar
    //draw background rect
    bool DrawTrackBackground()
    {
      // Draws straight to the window, outside any paint event's Graphics, so the result shows at
      // once; g is disposed on both paths below.
      System.Drawing.Graphics g = this.CreateGraphics();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CBar));

      if (m_BarLayout == BarLayout.Horizontal)
      {
        // The arrows come from resources until LeftArrow or RightArrow assigns others, or until
        // ScrollbarLayout clears them; the thumb is reloaded on every draw.
        if (m_imgLeftImage == null)
          m_imgLeftImage = (Bitmap)resources.GetObject("LeftArrow");
        if (m_imgRightImage == null)
          m_imgRightImage = (Bitmap)resources.GetObject("RightArrow");
        thumbImage = (Bitmap)resources.GetObject("thumb");
      }
      else
      {
        if (m_imgLeftImage == null)
          m_imgLeftImage = (Bitmap)resources.GetObject("DownArrow");
        if (m_imgRightImage == null)
          m_imgRightImage = (Bitmap)resources.GetObject("UpArrow");
        thumbImage = (Bitmap)resources.GetObject("thumb");
      }
      try
      {
        // The border comes first, then the arrows at each end. In vertical layout the down arrow
        // held in m_imgLeftImage sits at the bottom and the up arrow at the top, matching offsets
        // that grow upward.
        using (Pen border = new Pen(m_cBorderColor))
          g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
        if (m_BarLayout == BarLayout.Horizontal)
        {
          g.DrawImage(m_imgLeftImage, 1F, 1F);
          g.DrawImage(m_imgRightImage, Width - BitmapWidth - 1, 1F);
        }
        else if (m_BarLayout == BarLayout.Vertical)
        {
          g.DrawImage(m_imgLeftImage, 1F, Height - BitmapHeight - 1);
          g.DrawImage(m_imgRightImage, 1F, 1F);
        }

        g.Dispose();
        return true;
      }
      catch (System.Exception e)
      {
        // A failed draw, such as DrawImage given a null image, is only logged; the false result is
        // not checked by DrawTrack.
        System.Diagnostics.Debug.WriteLine(e.Message);
        g.Dispose();
        return false;
      }
    }

    //draw trace channel ( according to value of thumb position )
    bool DrawTrackChannels()
    {
      // The right brush paints the whole channel between the arrows, while the left brush paints
      // only the stretch from the track start up to the thumb, so the filled part shows the
      // current value.
      try
      {
        //define two LinearGradientBrush
        LinearGradientBrush rightBrush = new LinearGradientBrush(this.ClientRectangle, m_cRightChannelBeginColor, m_cRightChannelEndColor, LinearGradientMode.Vertical);
        LinearGradientBrush leftBrush = new LinearGradientBrush(this.ClientRectangle, m_cLeftChannelBeginColor, m_cLeftChannelEndColor, LinearGradientMode.BackwardDiagonal);

        //vertical
        if (m_BarLayout == BarLayout.Vertical)
        {
          // Vertical layout swaps in brushes whose gradients run along the other axis, disposing
          // the first pair before replacing them.
          rightBrush.Dispose();
          leftBrush.Dispose();
          rightBrush = new LinearGradientBrush(this.ClientRectangle, m_cRightChannelBeginColor, m_cRightChannelEndColor, LinearGradientMode.Horizontal);
          leftBrush = new LinearGradientBrush(this.ClientRectangle, m_cLeftChannelBeginColor, m_cLeftChannelEndColor, LinearGradientMode.ForwardDiagonal);
        }

        Graphics g = this.CreateGraphics();
        RectangleF leftRect;
        if (m_BarLayout == BarLayout.Horizontal)
          leftRect = new RectangleF(BitmapWidth + 1, 2F, 0, BitmapHeight - 2);
        else
          leftRect = new RectangleF(2F, Height - BitmapHeight - 1, BitmapWidth - 2, 0);

        if (m_BarLayout == BarLayout.Horizontal)
        {
          // The fill runs from x = 26 to a few pixels past the thumb's left edge: with CalValue
          // 87.5 the width is 87.5 - 25 + 6 = 68.5. A non-positive width falls back to half the
          // arrow height, 6.
          leftRect.Width = (float)(CalValue() - BitmapWidth + BitmapHeight / 2.0);
          if (leftRect.Width <= 0)
            leftRect.Width = (float)(BitmapHeight / 2.0);
        }
        else
        {
          // The vertical fill runs from just below the thumb down to the bottom arrow: Height 200
          // with CalValue 148 gives Y 173 and height 2, ending at 175 = Height - 25.
          leftRect.Height = Height - (CalValue() + 2 * BitmapHeight);
          if (leftRect.Height <= 0)
            leftRect.Height = (float)(BitmapWidth / 2.0);

          leftRect.Y = CalValue() + BitmapHeight;
        }

        RectangleF rightRect;
        if (m_BarLayout == BarLayout.Horizontal)
        {
          // The background channel always spans the full gap between the two arrows, whatever the
          // value.
          int w = Width - (BitmapWidth * 2) - 2;
          rightRect = new RectangleF(BitmapWidth + 1, 1F, w, BitmapHeight);
        }
        else
        {
          int h = Height - (BitmapHeight * 2) - 2;
          rightRect = new RectangleF(1F, BitmapHeight + 1, BitmapWidth, h);
        }

        // The background is filled first so that the value fill and its gray outline land on top
        // of it.
        g.FillRectangle(rightBrush, rightRect);
        g.FillRectangle(leftBrush, leftRect);
        using (Pen gray = new Pen(Color.Gray))
          g.DrawRectangle(gray, leftRect.X, leftRect.Y, leftRect.Width, leftRect.Height - 1);
        g.Dispose();
        rightBrush.Dispose();
        leftBrush.Dispose();
        return true;
      }
      catch (System.Exception e)
      {
        // Errors are logged and reported as false, as in the background step.
        System.Diagnostics.Debug.WriteLine(e.Message);
        return false;
      }
    }

    //draw thumb rect
    private float DrawThumb(bool MouseOn = false)
    {
      try
      {
        Graphics g = this.CreateGraphics();
        // Draws the thumb image at the computed position and returns that position for the caller
        // to store in m_fThumbLeft; a failure returns 0.
        float fPosition = CalValue();

        if (m_BarLayout == BarLayout.Horizontal)
          g.DrawImage(thumbImage, fPosition, 1);
        else
          g.DrawImage(thumbImage, 1, fPosition);

        g.Dispose();
        return fPosition;
      }
      catch (System.Exception e)
      {
        System.Diagnostics.Debug.WriteLine(e.Message);
      }

      return 0;
    }

    //draw scrollbar
    private void DrawTrack(bool IsMouseOnThumb = false)
    {
      // Order matters: the channel fill covers the track's interior, so the thumb must come last
      // to stay visible. The thumb position returned here is the one later hit tests use.
      DrawTrackBackground();
      DrawTrackChannels();
      m_fThumbLeft = DrawThumb(IsMouseOnThumb);
    }

    //properties browser
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("layout of the scrollbar")]
    public BarLayout ScrollbarLayout
    {
      get
      {
        return m_BarLayout;
      }
      set
      {
        m_BarLayout = value;
        // The next draw loads the arrows of this layout.
        m_imgLeftImage = null;
        m_imgRightImage = null;
        // The arrow dimensions are swapped so that every size and position calculation follows the
        // new orientation.
        if (m_BarLayout == BarLayout.Vertical)
        {
          BitmapHeight = 25;
          BitmapWidth = 12;
        }

        else if (m_BarLayout == BarLayout.Horizontal)
        {
          BitmapHeight = 12;
          BitmapWidth = 25;
        }

        // OnResize enforces the new fixed thickness and minimum length, then redraws.
        OnResize(EventArgs.Empty);
      }
    }

    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("left arrow image")]
    public System.Drawing.Bitmap LeftArrow
    {
      get
      {
        return m_imgLeftImage;
      }
      set
      {
        m_imgLeftImage = value;
        DrawTrack();
      }
    }

    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("right arrow image")]
    public System.Drawing.Bitmap RightArrow
    {
      get
      {
        return m_imgRightImage;
      }
      set
      {
        m_imgRightImage = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Track Border Color")]
    public System.Drawing.Color TrackBorderColor
    {
      get
      {
        return m_cBorderColor;
      }
      set
      {
        m_cBorderColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Right Channel Begin Color")]
    public System.Drawing.Color RightChannelBeginColor
    {
      get
      {
        return m_cRightChannelBeginColor;
      }
      set
      {
        m_cRightChannelBeginColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Right Channel End Color")]
    public System.Drawing.Color RightChannelEndColor
    {
      get
      {
        return m_cRightChannelEndColor;
      }
      set
      {
        m_cRightChannelEndColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Left Channel End Color")]
    public System.Drawing.Color LeftChannelEndColor
    {
      get
      {
        return m_cLeftChannelEndColor;
      }
      set
      {
        m_cLeftChannelEndColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("left Channel begin Color")]
    public System.Drawing.Color LeftChannelBeginColor
    {
      get
      {
        return m_cLeftChannelBeginColor;
      }
      set
      {
        m_cLeftChannelBeginColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Thumb fill Color")]
    public System.Drawing.Color ThumbFillColor
    {
      get
      {
        return m_cThumbFillColor;
      }
      set
      {
        m_cThumbFillColor = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("Thumb rect Color")]
    public System.Drawing.Color ThumbRectColor
    {
      get
      {
        return m_cThumbRectColor;
      }
      set
      {
        m_cThumbRectColor = value;
        DrawTrack();
      }
    }

    [System.ComponentModel.Category("Behavior"),
    System.ComponentModel.Description("current value")]
    public long Value
    {
      get
      {
        return m_nRealValue;
      }
      set
      {
        // Clamps to MinValue..MaxValue and keeps the offset in step: with 0..100, setting 150
        // stores 100 with offset 100, and setting -5 stores 0. ValueChanged is not raised from
        // here.
        if (value <= m_nMinValue)
        {
          m_nRealValue = m_nMinValue;
          m_nValue = m_nRealValue - m_nMinValue;
        }
        else if (value >= m_nMaxValue)
        {
          m_nRealValue = m_nMaxValue;
          m_nValue = m_nRealValue - m_nMinValue;
        }
        else
        {
          m_nRealValue = value;
          m_nValue = m_nRealValue - m_nMinValue;
        }
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Behavior"),
    System.ComponentModel.Description("Max Value")]
    public long MaxValue
    {
      get
      {
        return m_nMaxValue;
      }
      set
      {
        // Neither bound setter re-clamps the current value or LargeChange; the redraw uses the new
        // range with the existing offset.
        m_nMaxValue = value;
        DrawTrack();
      }
    }
    [System.ComponentModel.Category("Behavior"),
    System.ComponentModel.Description("Min Value")]
    public long MinValue
    {
      get
      {
        return m_nMinValue;
      }
      set
      {
        m_nMinValue = value;
        DrawTrack();
      }
    }

    [System.ComponentModel.Category("Behavior"),
    System.ComponentModel.Description("Large Change")]
    public long LargeChange
    {
      get
      {
        return m_nLargeChange;
      }
      set
      {
        // Clamped to 1..range: with 0..100, 500 becomes 100 and 0 becomes 1. Nothing is redrawn,
        // since the step only matters on the next arrow press.
        if (value > (m_nMaxValue - m_nMinValue))
          value = m_nMaxValue - m_nMinValue;
        else if (value < 1)
          value = 1;

        m_nLargeChange = value;
      }
    }

    //events process
    protected override void OnResize(EventArgs e)
    {
      // A horizontal bar is locked to the arrow height plus a 1-pixel border on each side (14) and
      // is at least three arrow widths plus 3 long (78); a vertical bar mirrors this with width 14
      // and height at least 75. Setting Height or Width here raises OnResize again, which then
      // finds the size already valid.
      if (m_BarLayout == BarLayout.Horizontal)
      {
        if (Height != (BitmapHeight + 2))
          Height = BitmapHeight + 2;
        if (Width <= (BitmapWidth * 3 + 3))
          Width = (BitmapWidth * 3 + 3);
      }
      else if (m_BarLayout == BarLayout.Vertical)
      {
        if (Height <= (BitmapHeight * 3))
          Height = BitmapHeight * 3;
        if (Width != (BitmapWidth + 2))
          Width = BitmapWidth + 2;
      }

      // Redraws before the base handler raises the Resize event.
      DrawTrack();
      base.OnResize(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      // The base is not called and the paint event's Graphics goes unused; under the Opaque style,
      // DrawTrack's full repaint is what covers the control.
      DrawTrack();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if (m_BarLayout == BarLayout.Horizontal)
      {
        // With the pointer inside the thumb's span, an unpressed button only marks hover, while a
        // thumb grabbed in OnMouseDown turns the move into a drag.
        if (e.X > m_fThumbLeft && e.X < m_fThumbLeft + BitmapWidth)
        {
          if (!m_bMouseDown)
          {
            m_bMouseOnThumb = true;
            m_fThumbLeft = DrawThumb(true);
          }
          else
          {
            if (e.X > (1.5 * BitmapWidth) && e.X < Width - 1.5 * BitmapWidth)
            {
              // The drag maps the pointer to an offset with the thumb centred on it: Width 200,
              // range 100 and X 100 give floor((100 - 37.5) * 100 / 123) = 50. The drag continues
              // only while the pointer stays over the redrawn thumb.
              m_nValue = (long)Math.Floor((e.X - 1.5 * BitmapWidth) * (m_nMaxValue - m_nMinValue) / (Width - 3 * BitmapWidth - 2));
              DrawTrack(true);
            }
          }
        }
        else
        {
          if (m_bMouseOnThumb)
          {
            m_bMouseOnThumb = false;
            m_fThumbLeft = DrawThumb();
          }
        }
        // The arrow cursor shows over the end buttons and the hand over the track.
        if (e.X < BitmapWidth || e.X > Width - BitmapWidth)
          Cursor = Cursors.Arrow;
        else
        {
          Cursor = Cursors.Hand;
        }
      }
      else
      {
        if (e.Y > m_fThumbLeft && e.Y < m_fThumbLeft + BitmapHeight)
        {
          if (!m_bMouseDown)
          {
            m_bMouseOnThumb = true;
            m_fThumbLeft = DrawThumb(true);
          }
          else
          {
            if (e.Y > (1.5 * BitmapHeight) && e.Y < Height - 1.5 * BitmapHeight)
            {
              // A vertical drag measures from the top, then flips the result so that the top end
              // is the maximum.
              m_nValue = (long)Math.Floor((e.Y - 1.5 * BitmapHeight) * (m_nMaxValue - m_nMinValue) / (Height - 3 * BitmapHeight - 2));
              m_nValue = (m_nMaxValue - m_nMinValue) - m_nValue;
              DrawTrack(true);
            }
          }
        }

        else
        {
          if (m_bMouseOnThumb)
          {
            m_bMouseOnThumb = false;
            m_fThumbLeft = DrawThumb();
          }
        }
        if (e.Y < BitmapHeight || e.Y > Height - BitmapHeight)
          Cursor = Cursors.Arrow;
        else
        {
          Cursor = Cursors.Hand;
        }
      }
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      // Leaving the control ends hover and drag state, then redraws.
      m_bMouseOnThumb = false;
      m_bMouseDown = false;
      DrawTrack();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      if (m_BarLayout == BarLayout.Horizontal)
      {
        // For a press between the arrows, a left button on the hovered thumb starts a drag;
        // anywhere else the thumb jumps to the clicked point.
        if (e.X > BitmapWidth && e.X < (Width - BitmapWidth))
        {
          if (m_bMouseOnThumb)
          {
            if (e.Button == MouseButtons.Left)
              m_bMouseDown = true;
            else
            {
              m_bMouseDown = false;
            }
          }
          else
          {
            // A track click centres the thumb on the pointer, rounding: Width 200, range 100 and X
            // 100 give round(61.5 * 100 / 123) = 50. Clicks within half a thumb of either end snap
            // to 0 or the full range.
            if (e.X > BitmapWidth * 1.5 + 1 && e.X < Width - BitmapWidth * 1.5 - 1)
              m_nValue = (long)Math.Round((e.X - BitmapWidth * 1.5 - 1) * (m_nMaxValue - m_nMinValue) / (Width - BitmapWidth * 3 - 2));
            else if (e.X < BitmapWidth * 1.5+1)
            {
              m_nValue = 0;
            }
            else if (e.X > Width - (BitmapWidth * 1.5 + 1))
            {
              m_nValue = m_nMaxValue - m_nMinValue;
            }

            DrawTrack();
          }
        }
        else
        {
          // A press on an end arrow steps by LargeChange with clamping and commits the value.
          // Then, after a 500 ms pause that blocks the UI thread, Timer1 keeps stepping until
          // OnMouseUp stops it.
          if (e.X < BitmapWidth + 1)
          {
            m_bDecreasing = true;
            m_nValue = m_nValue - m_nLargeChange;
            if (m_nValue < 0)
              m_nValue = 0;
          }
          else if (e.X > Width - BitmapWidth)
          {
            m_bDecreasing = false;
            m_nValue = m_nValue + m_nLargeChange;
            if (m_nValue > (m_nMaxValue - m_nMinValue))
              m_nValue = (m_nMaxValue - m_nMinValue);
          }

          m_nRealValue = m_nValue + m_nMinValue;
          DrawTrack();
          Sleep(500);
          Timer1.Enabled = true;
        }
      }
      else
      {
        if (e.Y > BitmapHeight && e.Y < (Height - BitmapHeight))
        {
          if (m_bMouseOnThumb)
          {
            if (e.Button == MouseButtons.Left)
              m_bMouseDown = true;
            else
            {
              m_bMouseDown = false;
            }
          }
          else
          {
            // A vertical track click measures from the bottom, so higher points give larger
            // offsets; the top and bottom end zones snap to the full range and 0.
            if (e.Y > BitmapHeight * 1.5 + 1 && e.Y < Height - BitmapHeight * 1.5 - 1)
              m_nValue = (long)Math.Round((Height - (e.Y + BitmapHeight * 1.5 - 1)) * (m_nMaxValue - m_nMinValue) / (Height - BitmapHeight * 3 + 2));
            else if (e.Y < (BitmapHeight * 1.5 + 1))
            {
              m_nValue = m_nMaxValue - m_nMinValue;
            }
            else if (e.Y > Height - (BitmapHeight * 1.5 + 1))
            {
              m_nValue = 0;
            }

            DrawTrack();
          }
        }
        else
        {
          // Vertical arrows work the other way round from horizontal ones: the top arrow increases
          // the value and the bottom one decreases it.
          if (e.Y < BitmapHeight + 1)
          {
            m_bDecreasing = false;
            m_nValue = m_nValue + m_nLargeChange;
            if (m_nValue > (m_nMaxValue - m_nMinValue))
              m_nValue = (m_nMaxValue - m_nMinValue);
          }
          else if (e.Y > Height - BitmapHeight)
          {
            m_bDecreasing = true;
            m_nValue = m_nValue - m_nLargeChange;
            if (m_nValue < 0)
              m_nValue = 0;
          }

          m_nRealValue = m_nValue + m_nMinValue;
          DrawTrack();
          Sleep(500);
          Timer1.Enabled = true;
        }
      }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      // Ends any drag or auto-repeat and copies the offset back into the public value;
      // ValueChanged is raised on every release, including ones that moved nothing.
      m_bMouseDown = false;
      m_nRealValue = m_nValue + m_nMinValue;
      Timer1.Enabled = false;

      if (ValueChanged != null)
        ValueChanged();
    }

    private void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
      // Each 70 ms tick moves a fifth of LargeChange, rounded up and at least 1: LargeChange 10
      // steps by 2, and LargeChange 0 steps by 1 through the guard. SynchronizingObject is set to
      // this control, so ticks run on its thread, where drawing takes place.
      long nIncrNumber = (long)Math.Ceiling(m_nLargeChange / 5.0);
      if (nIncrNumber < 1)
        nIncrNumber = 1;
      if (m_bDecreasing)
      {
        m_nValue = m_nValue - nIncrNumber;
        if (m_nValue < 0)
          m_nValue = 0;
      }
      else
      {
        m_nValue = m_nValue + nIncrNumber;
        if (m_nValue > (m_nMaxValue - m_nMinValue))
          m_nValue = (m_nMaxValue - m_nMinValue);
      }

      // Unlike a drag, each tick commits the public value immediately.
      m_nRealValue = m_nValue + m_nMinValue;
      DrawTrack();
    }

    private void CBar_Disposed(System.Object sender, System.EventArgs e)
    {
      // Runs from the Disposed event hooked in the constructor and frees the two arrow bitmaps
      // currently held.
      m_imgLeftImage.Dispose();
      m_imgRightImage.Dispose();
    }
  }
}
