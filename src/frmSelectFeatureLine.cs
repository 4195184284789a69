using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Consulting.C3D.Aquaplaning.Data;

namespace Autodesk.Consulting.C3D.Aquaplaning {
    /// <summary>
    /// Lets the user choose one of several corridor feature lines under the pick box.
    /// </summary>
    public partial class frmSelectFeatureLine : Form {

        /// <summary>
        /// The feature line selected when the dialog closes; the first one unless another is chosen.
        /// </summary>
        public FeatureLineInstance FeatureLineSelected { get; private set; }

        public frmSelectFeatureLine(List<FeatureLineInstance> featureLines) {

            InitializeComponent();

            lstFeatureLines.DisplayMember = "Name";
            lstFeatureLines.DataSource = featureLines;
            lstFeatureLines.SelectedIndex = 0;
        }

        private void frmSelectFeatureLine_FormClosing(object sender, FormClosingEventArgs e) {

            FeatureLineSelected = (FeatureLineInstance)lstFeatureLines.SelectedItem;
        }
    }
}
