/*
 * Implements a collapsible panel whose header bar switches the body between header-only height and
 * ExpandedHeight, animating the change. Clicking the header flips Collapsed. That creates an
 * AnimationHelper whose timer calls StartFadeAnimation once, UpdateFadeAnimation once per tick and
 * StopFadeAnimation at the end, with children hidden in between. Per-step heights come from
 * fadeHeights, a table that CalcAnimationHeights fills by rasterising a Bezier curve. Between
 * BeginInit and EndInit, Collapsed resizes directly without animating. Painting layers the
 * parent's own image, then the state-dependent header image, arrow and caption.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ThemeBuilder.Properties;

namespace ThemeBuilder.CustomControls
{
	internal class Expander : System.Windows.Forms.Control, ISupportInitialize
	{
		private Image			_normalHeaderBackgroundImage;
		private Image			_hoverHeaderBackgroundImage;
		private Image			_activeHeaderBackgroundImage;
		private Image			_normalArrowUpImage;
		private Image			_hoverArrowUpImage;
		private Image			_activeArrowUpImage;
		private Image			_normalArrowDownImage;
		private Image			_hoverArrowDownImage;
		private Image			_activeArrowDownImage;
		private bool			_collapsed			= false;
		/// <summary>
		/// Chooses which header and arrow images are drawn; change it through the State property so
		/// the header is repainted and the cursor updated.
		/// </summary>
		private State			_state				= State.Normal;
		/// <summary>
		/// Current animation driver, replaced by a new instance on every Collapsed change made
		/// outside initialisation.
		/// </summary>
		private AnimationHelper animationHelper;
		/// <summary>
		/// True from StartFadeAnimation until StopFadeAnimation; while set, ExpandedHeight,
		/// Collapse, Expand and header clicks leave Height alone.
		/// </summary>
		private bool			_animating;
		/// <summary>
		/// Re-entry guard for DoLayout while it is resizing.
		/// </summary>
		private bool			_layout;
		private bool			initialising;
		private int				_expandedHeight		= 100;
		private int				_headerHeight		= 21;
		/// <summary>
		/// Last width seen by OnSizeChanged, so that only width changes, not the height changes
		/// made by animation, trigger layout.
		/// </summary>
		private int				_oldWidth			= -1;
		/// <summary>
		/// Children that were already invisible when an animation started, so StopFadeAnimation
		/// keeps them hidden instead of showing every child.
		/// </summary>
		private ArrayList		hiddenControls		= new ArrayList();
		/// <summary>
		/// One height offset per animation step; step n reads fadeHeights[n - 1], so this length of
		/// 23 must match AnimationHelper's step count and also sets the width of the curve bitmap.
		/// </summary>
		private int[]			fadeHeights			= new int[23];

		//---------------------------------------------------
		//	Constructor
		//---------------------------------------------------

		public Expander( )
		{
			TabStop = true;
			Height = _expandedHeight;
			_oldWidth = Width;

			// Built from the default 100 and 21 here; EndInit rebuilds it once designer values
			// have been applied.
			CalcAnimationHeights( );

			NormalHeaderBackgroundImage = Resources.headerbackground;

			HoverHeaderBackgroundImage = Resources.headerbackgroundhover;

			ActiveHeaderBackgroundImage = Resources.headerbackgroundactive;

			NormalArrowUpImage = Resources.arrowup;

			// Every arrow state uses the same resource; set the Hover and Active properties to
			// make them differ.
			HoverArrowUpImage = Resources.arrowup;

			ActiveArrowUpImage = Resources.arrowup;

			NormalArrowDownImage = Resources.arrowdown;

			HoverArrowDownImage = Resources.arrowdown;

			ActiveArrowDownImage = Resources.arrowdown;
		}

		//---------------------------------------------------
		//	Properties
		//---------------------------------------------------

		public Image NormalHeaderBackgroundImage
		{
			get {return _normalHeaderBackgroundImage;}
			set {_normalHeaderBackgroundImage = value;}
		}

		public Image HoverHeaderBackgroundImage
		{
			get {return _hoverHeaderBackgroundImage;}
			set {_hoverHeaderBackgroundImage = value;}
		}

		public Image ActiveHeaderBackgroundImage
		{
			get {return _activeHeaderBackgroundImage;}
			set {_activeHeaderBackgroundImage = value;}
		}

		public Image NormalArrowUpImage
		{
			get {return _normalArrowUpImage;}
			set {_normalArrowUpImage = value;}
		}

		public Image HoverArrowUpImage
		{
			get {return _hoverArrowUpImage;}
			set {_hoverArrowUpImage = value;}
		}

		public Image ActiveArrowUpImage
		{
			get {return _activeArrowUpImage;}
			set {_activeArrowUpImage = value;}
		}

		public Image NormalArrowDownImage
		{
			get {return _normalArrowDownImage;}
			set {_normalArrowDownImage = value;}
		}

		public Image HoverArrowDownImage
		{
			get {return _hoverArrowDownImage;}
			set {_hoverArrowDownImage = value;}
		}

		public Image ActiveArrowDownImage
		{
			get {return _activeArrowDownImage;}
			set {_activeArrowDownImage = value;}
		}

		/// <summary>
		/// Down arrow while collapsed, up arrow while expanded; any state other than Normal or
		/// Hover picks the Active image. May be null if a property was cleared, which OnPaintTitle
		/// handles by skipping the arrow.
		/// </summary>
		private Image ArrowImage
		{
			get
			{
				if (_collapsed)
				{
					switch (_state)
					{
						case State.Normal:
							return NormalArrowDownImage;
						case State.Hover:
							return HoverArrowDownImage;
						default:
							return ActiveArrowDownImage;
					}
				}
				else
				{
					switch (_state)
					{
						case State.Normal:
							return NormalArrowUpImage;
						case State.Hover:
							return HoverArrowUpImage;
						default:
							return ActiveArrowUpImage;
					}
				}
			}
		}

		private int ArrowImageWidth
		{
			get
			{
				if (ArrowImage == null)
					return 0;
				else
					return ArrowImage.Width;
			}
		}

		private int ArrowImageHeight
		{
			get
			{
				if (ArrowImage == null)
					return 0;
				else
					return ArrowImage.Height;
			}
		}

		private Image HeaderBackgroundImage
		{
			get
			{
				switch (_state)
				{
					case State.Normal:
						return NormalHeaderBackgroundImage;
					case State.Hover:
						return HoverHeaderBackgroundImage;
					default:
						return ActiveHeaderBackgroundImage;
				}
			}
		}

		private int HeaderBackgroundImageHeight
		{
			get
			{
				return HeaderBackgroundImage.Height;
			}
		}

		private bool Initialising
		{
			get { return initialising; }
		}

		private bool Animating
		{
			get {return _animating;}
			set {_animating = value;}
		}

		public int ExpandedHeight
		{
			get
			{
				return _expandedHeight;
			}
			// Rebuilds the fade table, which depends on ExpandedHeight - HeaderHeight, and resizes
			// only when expanded and idle, so a collapsed control stays at header height and a
			// running animation is not disturbed.
			set
			{
				_expandedHeight = value;
				CalcAnimationHeights();
				if (!Collapsed && !Animating)
					Height = _expandedHeight;
			}
		}

		public int HeaderHeight
		{
			get { return _headerHeight; }
			// Unlike ExpandedHeight, this neither rebuilds the fade table nor repaints; the new
			// value reaches the table at the next ExpandedHeight set or at EndInit.
			set { _headerHeight = value; }
		}

		public bool Collapsed
		{
			get {return _collapsed;}
			set
			{
				// Only a real change does anything, so assigning the current value never starts an
				// animation.
				if (_collapsed != value)
				{
					_collapsed = value;

					// We need to run this code outside of the Initialising block
					// to make things work in the designer

					if (!Initialising)
					{
						// Whooze the previous helper
						if (animationHelper != null)
						{
							// Disposing the previous helper stops its timer before the new one
							// starts ticking.
							animationHelper.Dispose();
							animationHelper = null;
						}

						animationHelper = new AnimationHelper(this);
						animationHelper.StartAnimation();
					}
					else
					{
						// During initialisation the height snaps straight to the target; Collapse
						// and Expand set _collapsed again to the same value.
						if (_collapsed)
							Collapse();
						else
							Expand();
					}
				}
			}
		}

		private State State
		{
			get {return _state;}
			set
			{
				// Repaints only the header strip, and only on an actual change; the hand cursor
				// shows while the header is hovered.
				if (_state != value)
				{
					_state = value;
					InvalidateTitleBar();
                    if (_state == State.Hover)
                    {
                        Cursor = Cursors.Hand;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
				}
			}
		}

		public override string Text
		{
			get{return base.Text;}
			set
			{
				// The caption is drawn in the header, so only that strip needs repainting.
				base.Text = value;
				InvalidateTitleBar();
			}
		}

		//---------------------------------------------------
		//	Methods
		//---------------------------------------------------

		protected void StartFadeAnimation()
		{
			// Hide children during animation
			Animating = true;
			SuspendLayout();
			// Cleared first so records from an earlier animation do not carry over.
			hiddenControls.Clear();
			// Children are hidden so they are not drawn while the height changes every tick;
			// layout is resumed without a pass since nothing needs arranging yet.
			foreach (Control control in Controls)
			{
				if (!control.Visible)
					hiddenControls.Add(control);
				control.Visible = false;
			}
			ResumeLayout(false);
		}

		/// <summary>
		/// Step n (1..23) reads fadeHeights[n - 1], which runs from about ExpandedHeight -
		/// HeaderHeight - 1 towards 0. Collapsing adds HeaderHeight: with 100 and 21, step 1 gives
		/// about 78 + 21 = 99, and the last step nears 21. Expanding reduces to ExpandedHeight -
		/// fadeHeights[n - 1] - 1: about 100 - 78 - 1 = 21 at step 1, nearing 99 at the last.
		/// </summary>
		protected void UpdateFadeAnimation(int animationStepNum, int numAnimationSteps)
		{
			// if animation is in collapse state
			if (_collapsed)
				Height = fadeHeights[animationStepNum - 1] + _headerHeight;
			else
				Height = ExpandedHeight - HeaderHeight - fadeHeights[animationStepNum - 1] + HeaderHeight - 1;

			// The whole control is repainted so the body area drawn by OnPaintBackground follows
			// the new height.
			Invalidate();
		}

		protected void StopFadeAnimation()
		{
			// Show children after animation
			Animating = false;
			SuspendLayout();
			// The exact final height is set here because the last expand step yields at most
			// ExpandedHeight - 1.
			if (_collapsed)
				Height = HeaderHeight;
			else
				Height = ExpandedHeight;
			// Shows every child except those recorded as already hidden, then resumes layout with
			// a pass so children fit the final size.
			foreach (Control control in Controls)
				control.Visible = !hiddenControls.Contains(control);
			ResumeLayout(true);
		}

		/// <summary>
		/// Draws a Bezier from bottom-left to top-right on a white bitmap one column per step wide
		/// and ExpandedHeight - HeaderHeight tall, then stores each column's lowest black row. With
		/// the defaults the bitmap is 23 by 79 and the curve runs (0, 78), (15, 57), (5, 19), (22,
		/// 0) after integer division. If ExpandedHeight does not exceed HeaderHeight the bitmap
		/// size is invalid and the Bitmap constructor throws.
		/// </summary>
		internal void CalcAnimationHeights()
		{
			using (Bitmap workingBitmap = new Bitmap(fadeHeights.Length, ExpandedHeight - HeaderHeight) )
			{
				using (Graphics workingGraphics = Graphics.FromImage( workingBitmap ))
				{
					workingGraphics.Clear(Color.White);
					workingGraphics.DrawBezier(new Pen(Color.Black), 0,workingBitmap.Height-1,workingBitmap.Width/4*3,workingBitmap.Height/4*3,workingBitmap.Width/4,workingBitmap.Height/4,workingBitmap.Width-1, 0);
				}

				for (int x = 0; x < workingBitmap.Width; x++)
				{
					int y;
					// Scans upward from the bottom row; the loop stops at row 1, so a column with
					// no black pixel gets 0.
					for (y = workingBitmap.Height - 1; y > 0; y--)
					{
						if (workingBitmap.GetPixel(x, y).R == 0)
							break;
					}
					fadeHeights[x] = y;
				}
			}
		}

		protected void InvalidateTitleBar()
		{
			Invalidate(new Rectangle(0, 0, Width, _headerHeight), false);
		}

		public void DoLayout()
		{
			DoLayout(true);
		}

		public virtual void DoLayout(bool performRealLayout)
		{
			// Nested calls return at once while the first is still resizing.
			if (_layout)
				return;

			_layout = true;

			SuspendLayout();

			// Only the collapsed case changes Height; an expanded control keeps its current
			// height.
			if (Collapsed)
				Height = HeaderHeight;

			// performRealLayout decides whether children are laid out again right away.
			ResumeLayout(performRealLayout);

			_layout = false;
		}

		protected Rectangle PseudoClientRect
		{
			get
			{
				// Body area at the current height, which shrinks during animation, unlike
				// DisplayRectangle.
				return new Rectangle(0, HeaderHeight, Width, Height - HeaderHeight); 
			}
		}

		protected int PseudoClientHeight
		{
			get{return Height - HeaderHeight;}
		}

		/// <summary>
		/// Always reports the full expanded body below the header, whatever the current height, so
		/// children are docked and anchored against the expanded size and keep their layout while
		/// collapsed or animating.
		/// </summary>
		[Browsable(false)]
		public override Rectangle DisplayRectangle
		{
			get
			{
				return new Rectangle(0, HeaderHeight, Width, ExpandedHeight - HeaderHeight);
			}
		}

		protected Rectangle TitleBarRectangle
		{
			get
			{
				return new Rectangle(0, 0, Width, HeaderHeight);
			}
		}

		//---------------------------------------------------
		//	Event Handling members
		//---------------------------------------------------

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Only a left release inside the header toggles; clicks during an animation are
			// ignored so the running helper is not replaced. State returns to Normal and the
			// control takes focus in either case.
			if (e.Button == MouseButtons.Left)
			{
				if (TitleBarRectangle.Contains(e.Location))
				{
					if (!Animating)
						Collapsed = !Collapsed;

					State = State.Normal;
					Select();
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// Hover is tracked only over the header; the body counts as Normal.
			if (TitleBarRectangle.Contains(e.Location))
			{
				State = State.Hover;
			}
			else
			{
				State = State.Normal;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			State = State.Normal;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Any press anywhere marks Active; the next mouse move or release sets the state
			// again.
			State = State.Active;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Parent image first, then header, then the body only when the control is taller than
			// the header; each part is drawn only if the clip rectangle touches it.
			PaintTransparentBackground(e.Graphics, e.ClipRectangle);

			Rectangle rect = TitleBarRectangle;

			if (rect.IntersectsWith(e.ClipRectangle))
				OnPaintHeaderBackground(e.Graphics);

			if (Height != HeaderHeight)
			{
				if (PseudoClientRect.IntersectsWith(e.ClipRectangle))
					OnPaintDisplayRect(e.Graphics);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Arrow and caption go on top of the header background painted in OnPaintBackground.
			if (TitleBarRectangle.IntersectsWith(e.ClipRectangle))
				OnPaintTitle(e.Graphics);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			// Only width changes count, so animation's height changes are ignored. A width of 0
			// during an animation ends it at once, snapping to the final height and restoring
			// children.
			if (Animating && Width != _oldWidth)
			{
				if (Width == 0)
					animationHelper.StopAnimation();
				else
					_oldWidth = Width;
			}
            else if (Width != _oldWidth)
            {
                _oldWidth = Width;
                // Keeps a collapsed control at header height after a width change.
                DoLayout();
            }
		}

		//---------------------------------------------------
		//	Paint members
		//---------------------------------------------------

		private void OnPaintHeaderBackground(Graphics g)
		{
			int y = 0;

			// Enabled: the image is stretched to header height.
			if (Enabled)
				g.DrawImage(HeaderBackgroundImage, 0, y, Width + 30, HeaderHeight);
			else
			{
				// Disabled: the image is rescaled into a temporary Width by HeaderHeight bitmap,
				// drawn greyed with ControlPaint, then disposed.
				using (Image image = new Bitmap(HeaderBackgroundImage, Width, HeaderHeight))
				{
					ControlPaint.DrawImageDisabled(g, image, 0, y, BackColor);
				}
			}
		}

		private void OnPaintTitle(Graphics g)
		{
			Image arrowImage = ArrowImage;

			if (arrowImage != null)
			{
				// The arrow sits 10 px from the right edge, centred vertically; a 9-pixel-tall
				// arrow in a 21-pixel header gets y = 6.
				int x = Width - arrowImage.Width - 10;
				int y = (HeaderHeight - arrowImage.Height) / 2;

				if (Enabled)
					g.DrawImage(arrowImage, x, y);
				else
					ControlPaint.DrawImageDisabled(g, arrowImage, x, y, BackColor);
			}

			if (Text.Length > 0)
			{
				Rectangle textRect = new Rectangle( );
				textRect.X = 10;
				// Centred vertically; a font taller than the header is moved up so its bottom
				// meets the header's, e.g. header 21 and font 25 give Y = -2, then -4.
				textRect.Y = (HeaderHeight - Font.Height) / 2;
				textRect.Height = Font.Height;
				if (textRect.Bottom > HeaderHeight)
					textRect.Y -= textRect.Bottom - HeaderHeight;
				// Leaves room for the arrow's width but not its 10-pixel margin; text that does
				// not fit stays on one line, trimmed with an ellipsis.
				textRect.Width = Width - (arrowImage == null ? 0 : arrowImage.Width) - textRect.X;

				StringFormat fmt = new StringFormat();
				fmt.FormatFlags = StringFormatFlags.NoWrap;
				fmt.Trimming = StringTrimming.EllipsisCharacter;
				fmt.Alignment = StringAlignment.Near;

				using (SolidBrush textBrush = new SolidBrush(ForeColor))
				{
					if (Enabled)
						g.DrawString(Text, Font, textBrush,
							textRect, fmt);
					else
						ControlPaint.DrawStringDisabled(g, Text, Font,
							SystemColors.ControlLightLight, 
							textRect, fmt);
				}
			}
		}

		private void OnPaintDisplayRect(Graphics g)
		{
			using (SolidBrush clientBrush = new SolidBrush(BackColor))
			{
				// Fills the full expanded body area; anything past the current height is clipped
				// to the control bounds.
				g.FillRectangle(clientBrush, DisplayRectangle);
			}
		}

		/// <summary>
		/// Has the parent paint itself into this control's Graphics: the clip moves into parent
		/// coordinates and the transform shifts by -Location so the parent's pixels line up. The
		/// finally block restores the graphics state even if the parent's painting throws. Without
		/// a parent the area is filled with the system control colour.
		/// </summary>
		private void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			if (Parent != null)
			{
				clipRect.Offset(Location);
				PaintEventArgs e = new PaintEventArgs(g, clipRect);
				GraphicsState state = g.Save();
				try 
				{
					g.TranslateTransform(-Location.X, -Location.Y);

					InvokePaintBackground(this.Parent, e);

					InvokePaint(this.Parent, e);
				}
				finally
				{
					g.Restore(state);
					Point p = Location;
					clipRect.Offset(-p.X, -Location.Y);
				}
			}
			else
			{
				g.FillRectangle(SystemBrushes.Control, clipRect);
			}
		}

		//---------------------------------------------------
		//	Interface members
		//---------------------------------------------------

		public void Collapse()
		{
			// Sets the flag without animating; the height follows at once, or through
			// StopFadeAnimation if an animation is running.
			_collapsed = true;

			if (!Animating && Height != HeaderHeight)
			{
				Height = HeaderHeight;
			}
		}

		public void Expand()
		{
			// Mirrors Collapse, targeting ExpandedHeight.
			_collapsed = false;

			if (!Animating && Height != ExpandedHeight)
			{
				Height = ExpandedHeight;
			}
		}

		//---------------------------------------------------
		//	ISupportInitialize interface members
		//---------------------------------------------------

		public void BeginInit()
		{
			// While set, Collapsed changes resize directly instead of animating.
			initialising = true;
		}

		public void EndInit()
		{
			initialising = false;
			
			// Lays out first so a collapsed control drops to header height, then rebuilds the fade
			// table from values set during initialisation.
			DoLayout();

			CalcAnimationHeights( );
		}

		//---------------------------------------------------
		//	AnimationHelper class
		//---------------------------------------------------
		
		public class AnimationHelper : IDisposable
		{
			private Expander expando;

			private int			animationStepNum;
			private int			numAnimationSteps;
			private int			animationFrameInterval;
			private bool		animating;
			private	Timer	animationTimer;

			//---------------------------------------------------
			// Constructor
			//---------------------------------------------------
			
			public AnimationHelper( Expander expando )
			{
				this.expando = expando;
				animating = false;

				// Set the animation properties
				numAnimationSteps = 23;		// the number of times to invalidate the tray during the animation
				animationFrameInterval = 10;	// the time in milliseconds between each animation interval

				// A WinForms timer, so Tick runs on the UI thread and can resize the control
				// directly.
				animationTimer = new Timer();
				animationTimer.Tick += new EventHandler(animationTimer_Tick);
				animationTimer.Interval = animationFrameInterval;
			}

			//---------------------------------------------------
			// Dispose
			//---------------------------------------------------

			public void Dispose( )
			{
				if (animationTimer != null)
				{
					// Stops ticking without running StopFadeAnimation, so the control keeps the
					// current step's height.
					animationTimer.Stop();
					animationTimer.Dispose();
					animationTimer = null;
				}
				expando = null;
			}

			//---------------------------------------------------
			// Start/Stop the animation
			//---------------------------------------------------

			public void StartAnimation()
			{
				if (Animating)
					return;
				
				// Reset so the first tick uses step 1.
				animationStepNum = 0;
				// set up the animation parameters
				expando.StartFadeAnimation();
				animationTimer.Start();
			}

			protected void PerformAnimation()
			{
				// Ticks 1 to 23 each advance one step; the next tick ends the animation, so a run
				// takes 24 ticks, about 240 ms at the nominal interval.
				if (animationStepNum < numAnimationSteps)
				{
					animationStepNum++;
					expando.UpdateFadeAnimation(animationStepNum, numAnimationSteps);
				}
				else
				{
					StopAnimation();
				}
			}

			public void StopAnimation()
			{
				// The timer stops before the control is finalised so no later tick resizes it.
				animationTimer.Stop();
				animationTimer.Dispose();
				expando.StopFadeAnimation();
			}

			private void animationTimer_Tick(object sender, EventArgs e)
			{
				PerformAnimation();
			}

			public Expander Expando
			{
				get { return expando; }
			}

			public bool Animating
			{
				get { return animating; }
			}
		}
	}
}
