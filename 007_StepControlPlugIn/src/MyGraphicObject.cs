using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace StepControlPlugIn
{
    /// <summary>
    /// Grafikobjekt der Drehscheibenanzeige (PB_Config). Die Form liegt als Pfad vor, so dass
    /// Verschieben und Drehen den Pfad selbst umrechnen.
    /// </summary>
    public abstract class MyGraphicObject
    {
        protected Pen _pen;
        protected GraphicsPath _path = new GraphicsPath();

        protected MyGraphicObject(Pen pen)
        {
            _pen = pen;
        }

        public virtual void Draw(Graphics g)
        {
            g.DrawPath(_pen, _path);
        }

        /// <summary>
        /// Treffer innerhalb der Form oder auf ihrer Linie.
        /// </summary>
        public virtual bool Hit(Point p)
        {
            return _path.IsVisible(p) || _path.IsOutlineVisible(p, _pen);
        }

        public void Move(int dx, int dy)
        {
            using (Matrix m = new Matrix())
            {
                m.Translate(dx, dy);
                _path.Transform(m);
            }
        }

        /// <summary>
        /// Dreht um angle Grad (im Uhrzeigersinn am Bildschirm) um den Punkt (cx, cy).
        /// </summary>
        public void Rotate(int angle, int cx, int cy)
        {
            using (Matrix m = new Matrix())
            {
                m.RotateAt(angle, new PointF(cx, cy));
                _path.Transform(m);
            }
        }
    }

    public class MyCircle : MyGraphicObject
    {
        public MyCircle(Pen pen, Point center, int radius) : base(pen)
        {
            _path.AddEllipse(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
        }
    }

    public class MyRectangle : MyGraphicObject
    {
        public MyRectangle(Pen pen, Rectangle rect) : base(pen)
        {
            _path.AddRectangle(rect);
        }
    }

    /// <summary>
    /// Bühne der Drehscheibe: ein Balken durch die Mitte über den inneren Kreis (radius - 20),
    /// bei 0° waagrecht, mit einem Häuschen am Ende nach rechts, damit 0° und 180° zu
    /// unterscheiden sind.
    /// </summary>
    public class MyRoundTableBridge : MyGraphicObject
    {
        public MyRoundTableBridge(Pen pen, Point center, int radius) : base(pen)
        {
            _path.FillMode = FillMode.Winding;
            int half = Math.Max(radius - 20, 10);
            int width = Math.Max(radius / 8, 8);
            _path.AddRectangle(new Rectangle(center.X - half, center.Y - width / 2, 2 * half, width));
            _path.AddRectangle(new Rectangle(center.X + half - 2 * width, center.Y - width, width, 2 * width));
        }

        public override void Draw(Graphics g)
        {
            g.FillPath(Brushes.LightGray, _path);
            base.Draw(g);
        }
    }
}
