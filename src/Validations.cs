/*
 * Parses three text boxes on Process: the intersection number as a whole number of 0 or more,
 * texture depth and rainfall intensity as numbers. Each failure adds one message, and Valid is
 * true only when there are none.
 */
using System.Collections.Generic;

namespace Autodesk.Consulting.C3D.Aquaplaning
{
    /// <summary>
    /// Checks the inputs that Drip! parses; reading Valid writes any warning to the Notifications
    /// box.
    /// </summary>
    public class Validations
    {
        public Validations(frmDrip frm)
        {
        }

        public bool Valid
        {
            get
            {
                List<string> warnings = new List<string>();

                if (!int.TryParse(Process.txtIntersect.Text, out int intersect) || intersect < 0)
                {
                    warnings.Add("Intersection Number must be a whole number, 0 or more.");
                }
                if (!double.TryParse(Process.txtTextureDepth.Text, out double textureDepth))
                {
                    warnings.Add("Texture depth must be a number.");
                }
                if (!double.TryParse(Process.txtIntensity.Text, out double intensity))
                {
                    warnings.Add("Rainfall intensity must be a number.");
                }

                // Written even when there are no warnings, so a passing check clears messages left
                // by an earlier failing one.
                Process.lblWarnings.Text = string.Join("\n", warnings);
                return warnings.Count == 0;
            }
        }
    }
}
