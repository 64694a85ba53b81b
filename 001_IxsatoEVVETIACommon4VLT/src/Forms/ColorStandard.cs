/*
 * Holds shared background colors for forms: light yellow marks warnings and light pink marks
 * errors.
 */
namespace Ixsato.EVVETIA.Common4VLT.Forms
{
    public class ColorStandard
    {
        #region Properties

        public static System.Drawing.Color Background_Warning { get; } = System.Drawing.Color.LightYellow;

        public static System.Drawing.Color Background_Error { get; } = System.Drawing.Color.LightPink;

        #endregion Properties
    }
}
