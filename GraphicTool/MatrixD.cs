/*
 * Wraps a WPF double-precision affine Matrix, starting from identity, and exposes its six values
 * in the order the native matrix calls take. Translate, Scale and Rotate prepend by default, and
 * only MatrixOrder.Append selects the appending WPF methods. Clone builds an independent copy, so
 * Invert can run on the copy without touching the original.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GraphicTool
{
    public class MatrixD
    {
        /// <summary>
        /// Matrix is a value type held in a mutable field, so the calls below change this
        /// instance's matrix in place.
        /// </summary>
        private Matrix myMatrix;

        public MatrixD()
        {
            myMatrix = new Matrix(1, 0, 0, 1, 0, 0);
        }

        public MatrixD(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
        {
            myMatrix = new Matrix(m11, m12, m21, m22, offsetX, offsetY);
        }

        /// <summary>
        /// Each element is narrowed to float, so precision beyond single precision is lost.
        /// </summary>
        public System.Drawing.Drawing2D.Matrix ToMatrix()
        {
            return new System.Drawing.Drawing2D.Matrix
                ((float)myMatrix.M11, (float)myMatrix.M12, (float)myMatrix.M21, (float)myMatrix.M22, (float)myMatrix.OffsetX, (float)myMatrix.OffsetY);
        }

        public double[] Elements
        {
            get
            {
                // A fresh array is built on every read, so changing the array does not alter the
                // matrix.
                return new double[] { myMatrix.M11, myMatrix.M12, myMatrix.M21, myMatrix.M22, myMatrix.OffsetX, myMatrix.OffsetY };
            }
        }
        //------------------------------------------------------------------

        public MatrixD Clone()
        {
            return new MatrixD(myMatrix.M11, myMatrix.M12, myMatrix.M21, myMatrix.M22, myMatrix.OffsetX, myMatrix.OffsetY);
        }

        public void Invert()
        {
            // WPF throws InvalidOperationException when the matrix has no inverse, for example
            // after scaling by zero.
            myMatrix.Invert();
        }

        /// <summary>
        /// Prepend applies the translation before the existing transform: with a scale of 2,
        /// prepending (1,0) sends the origin to (2,0), while appending sends it to (1,0).
        /// </summary>
        public void Translate(double offsetX, double offsetY, System.Drawing.Drawing2D.MatrixOrder order = System.Drawing.Drawing2D.MatrixOrder.Prepend)
        {
            if (order == System.Drawing.Drawing2D.MatrixOrder.Append)
            {
                myMatrix.Translate(offsetX, offsetY);
            }
            else
            {
                myMatrix.TranslatePrepend(offsetX, offsetY);
            }
        }

        public void Reset()
        {
            myMatrix.SetIdentity();
        }

        public void Scale(double scaleX, double scaleY, System.Drawing.Drawing2D.MatrixOrder order = System.Drawing.Drawing2D.MatrixOrder.Prepend)
        {
            if (order == System.Drawing.Drawing2D.MatrixOrder.Append)
            {
                myMatrix.Scale(scaleX, scaleY);
            }
            else
            {
                myMatrix.ScalePrepend(scaleX, scaleY);
            }
        }

        public void Rotate(double angle, System.Drawing.Drawing2D.MatrixOrder order = System.Drawing.Drawing2D.MatrixOrder.Prepend)
        {
            if (order == System.Drawing.Drawing2D.MatrixOrder.Append)
            {
                myMatrix.Rotate(angle);
            }
            else
            {
                myMatrix.RotatePrepend(angle);
            }
        }
    }
}
