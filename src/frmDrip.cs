/*
 * A Civil 3D form for checking aquaplaning along a flow path. The user picks a TIN surface and a
 * start point, and btnPoint_Click turns that point into a Waterdrop flow path drawn as transient
 * graphics. The user then picks a feature line as the terminator, which becomes a static point
 * list. btnDrip_Click intersects the flow path with that feature line at the chosen intersection
 * number, builds an Aquaplane, colours its results against the water-depth limit and saves the
 * inputs to the drawing's XML record. The calls must run in order (point, terminator, Drip,
 * Report), and they share state through static fields and the waterDrop and aquaplane fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Consulting.C3D.Aquaplaning.Data;
using Autodesk.Consulting.C3D.Aquaplaning.Utils;
using Autodesk.Consulting.C3D.Aquaplaning.XML;

// AutoCAD / Civil 3D specific
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Consulting.C3D.Aquaplaning {
    public partial class frmDrip : Form {

        /// <summary>
        /// Static fields are shared by every instance of the form. The constructor sets them from
        /// whichever document is active when the form is created, so the form then keeps working
        /// against that document.
        /// </summary>
        public static Document acDoc;
        public static Database acDBDoc;
        public static CivilDocument civDoc;
        public static Autodesk.AutoCAD.EditorInput.Editor ed;
        public static ObjectIdCollection surfaceoIds;
        public static TinSurface tinSurface;
        /// <summary>
        /// Points of the picked terminator feature line, filled by btnTerminator_Click. While it is
        /// null, btnDrip_Click stops with a warning.
        /// </summary>
        public static List<Point3d> ptListFeatureline;

        /// <summary>
        /// Flow path built from the last point picked in btnPoint_Click. btnDrip_Click needs it to
        /// be non-null and valid.
        /// </summary>
        private Waterdrop waterDrop;
        private WaterdropCalc waterDropCalc;
        /// <summary>
        /// Result of the last Drip run. btnPoint_Click resets it to null, so btnReport_Click asks
        /// for a new calculation.
        /// </summary>
        private Aquaplane aquaplane;

        /// <summary>
        /// Design speeds offered in km/h. The combo box binds to this array, so its items are ints
        /// and SelectedItem.ToString() gives text such as "70".
        /// </summary>
        private int[] DesignSpeedArray = new int[] { 30, 40, 50, 60, 70, 80, 90, 100, 110, 120 };

        public frmDrip() {

            InitializeComponent();

            acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            acDBDoc = acDoc.Database;
            civDoc = CivilApplication.ActiveDocument;
            ed = acDoc.Editor;

        }

        private void frmDrip_Load(object sender, EventArgs e) {

            // Hands these controls to Process so that code there can read and write them directly.
            Process.lblWarnings = lblWarnings;
            Process.txtTerminator = txtTerminator;
            Process.txtIntersect = txtIntersection;

            Process.lblAquaplaningResult = lblAquaplaningResult;
            Process.lblAquaplaningCalcs1 = lblAquaplaningCalcs1;
            Process.lblAquaplaningCalcs2 = lblAquaplaningCalcs2;

            Process.txtTextureDepth = txtTextureDepth;
            Process.txtIntensity = txtIntensity;
            Process.cmbDesignSpeed = cmbDesignSpeed;
            Process.txtLimit = txtLimit;

            // The terminator text is only ever filled by picking a feature line, never by typing.
            txtTerminator.Enabled = false;

            lblAquaplaningCalcs1.Text = "";
            lblAquaplaningCalcs2.Text = "";
            lblAquaplaningResult.Text = "";

            lblWarnings.Text = "";

            // The limit is derived from design speed and friction, so it is read-only to the user.
            txtLimit.Enabled = false;

            // Must run before UpdateFormFromDrawingXML, which reads XMLUtils.dwg; if loading
            // throws, the error is shown and a fresh record is used.
            UpdateXMLFromFile(XMLUtils.xmlFileName);
            // Selecting the first surface fires cmbSurface_SelectedIndexChanged. This needs
            // surfaceoIds, which InitialiseComboBoxSurface fills first.
            InitialiseComboBoxSurface(cmbSurface);
            // Must run before UpdateFormFromDrawingXML, because matching a stored design speed
            // sets SelectedIndex on the bound items.
            InitialiseComboBoxFromArray(cmbDesignSpeed);

            UpdateFormFromDrawingXML();

            // Update and enable Limit.
            UpdateLimitFromDesignSpeedFriction(cmbDesignSpeed.SelectedItem.ToString(), chkFriction.Checked);

        }

        private void UpdateFormFromDrawingXML() {

            // Update form.
            txtCoordX.Text = XMLUtils.dwg.XCoord;
            // A freshly initialised record supplies whatever defaults XMLUtils.InitializeObject
            // gives it.
            txtCoordY.Text = XMLUtils.dwg.YCoord;
            txtTerminator.Text = XMLUtils.dwg.Terminator;
            txtIntersection.Text = XMLUtils.dwg.Intersection;
            txtTextureDepth.Text = XMLUtils.dwg.TextureDepth;
            txtIntensity.Text = XMLUtils.dwg.Intensity;

            // Matches the stored speed text against each array entry. If nothing matches, the
            // index set by InitialiseComboBoxFromArray stays, which is 30 km/h.
            for (int i = 0; i < DesignSpeedArray.Length; i++) {
                if (DesignSpeedArray[i].ToString() == XMLUtils.dwg.DesignSpeed) {
                    cmbDesignSpeed.SelectedIndex = i;
                    break;
                }
            }

            // Setting Checked here and SelectedIndex above fire their handlers, which recompute
            // the limit before the stored value is written below.
            if (XMLUtils.dwg.Friction == true) {
                chkFriction.Checked = true;
            }
            else {
                chkFriction.Checked = false;
            }

            txtLimit.Text = XMLUtils.dwg.Limit;

        }

        private void UpdateXMLFromFile(string xmlFileName) {

            try {

                // Checks the XMLUtils.xmlFileName field, not the parameter. The only caller passes
                // that same field.
                if (File.Exists(XMLUtils.xmlFileName)) {

                    XMLUtils.DeserializeXMLFile();

                    string path = "DrawingName";
                    string wildCard = acDoc.Name;

                    // Looks up the record at the "DrawingName" path, using this document's name as
                    // the match value. If no record matches, a new one is created for this
                    // drawing.
                    XMLUtils.dwg = XMLUtils.Select_DrawingXML(path, wildCard);

                    if (XMLUtils.dwg == null) {
                        XMLUtils.InitializeObject(acDoc.Name);
                    }

                }
                else { // XML file does not exist.

                    XMLUtils.InitializeObject(acDoc.Name);
                    // Writes the new file at once, so that later loads find it.
                    XMLUtils.SerializeXMLFile();
                }


            }
            catch (Exception ex) {
                MessageBox.Show("Cannot open XML File. " + ex.Message);
                // Falls back to a fresh record, so the form still opens with XMLUtils.dwg set.
                XMLUtils.InitializeObject(acDoc.Name);
            }

        }

        private void InitialiseComboBoxFromArray(ComboBox comboBox) {

            // Clears any items added by hand before binding the array as the data source.
            comboBox.Items.Clear();

            // Fill comboBox with Strings from our array.
            comboBox.DataSource = DesignSpeedArray;

            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// These properties hold the inputs captured by btnDrip_Click. They are hidden from the
        /// designer and not serialised into InitializeComponent, and they are read through the form
        /// instance passed to Validations, Aquaplane and ExcelUtils.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string XCoord { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string YCoord { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Terminator { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Intersection { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextureDepth { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Intensity { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DesignSpeed { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Friction { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Limit { get; set; }

        private void btnDrip_Click(object sender, EventArgs e) {

            // Validation receives the whole form. If it reports invalid, nothing is saved or
            // drawn.
            Validations VALIDATE = new Validations(this);
            lblWarnings.Text = "";

            if (!VALIDATE.Valid) {
                return;
            }

            if (this.waterDrop == null || !this.waterDrop.IsValid) {
                lblWarnings.Text = "No Waterdrop Object found. Please select.";
                return;
            }

            // Snapshots the inputs onto the form, so later steps use the values that were present
            // when Drip was pressed.
            this.XCoord = txtCoordX.Text;
            this.YCoord = txtCoordY.Text;
            this.Terminator = txtTerminator.Text;
            this.Intersection = txtIntersection.Text;
            this.TextureDepth = txtTextureDepth.Text;
            this.Intensity = txtIntensity.Text;
            this.DesignSpeed = cmbDesignSpeed.SelectedItem.ToString();
            this.Friction = chkFriction.Checked;
            this.Limit = txtLimit.Text;

            XMLUtils.dwg.XCoord = txtCoordX.Text;
            XMLUtils.dwg.YCoord = txtCoordY.Text;
            // The terminator is saved empty, so a reload of this drawing shows no terminator text.
            XMLUtils.dwg.Terminator = "";
            XMLUtils.dwg.Intersection = txtIntersection.Text;
            XMLUtils.dwg.TextureDepth = txtTextureDepth.Text;
            XMLUtils.dwg.Intensity = txtIntensity.Text;
            XMLUtils.dwg.DesignSpeed = cmbDesignSpeed.SelectedItem.ToString();
            XMLUtils.dwg.Friction = chkFriction.Checked;
            XMLUtils.dwg.Limit = txtLimit.Text;

            // Persists this drawing's record before any calculation, so the inputs survive even if
            // the calculation fails.
            XMLUtils.UpdateXMLFileContents(XMLUtils.dwg);

            // Moves focus to the drawing, so the transient graphics are drawn in the active view.
            Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

            // Clear transients before (re)creating new transients for the aquaplane(s).
            if (waterDrop != null) {
                waterDrop.ClearTransientGraphics();
            }
            if (aquaplane != null) {
                aquaplane.ClearTransientGraphics();
            }

            double X = 0; double Y = 0;

            // Build our Point2dCoordinates from the textboxes.
            double.TryParse(txtCoordX.Text, out X);
            double.TryParse(txtCoordY.Text, out Y);

            Point2d ptRefPoint = new Point2d(X, Y);

            // Modifying the database from a modeless form requires the document lock, which is
            // held for the whole transaction.
            using (acDoc.LockDocument()) {

            using (Transaction tr = acDBDoc.TransactionManager.StartTransaction()) {

                if (frmDrip.ptListFeatureline == null) {
                    lblWarnings.Text = "No Featureline selected.";
                    return;
                }

                
                // Both the feature line and the flow path become 3D polylines so WaterdropCalc can
                // intersect them. The intersection number selects which crossing is used.
                Polyline3d polyline3d = PolylineUtils.Create3DPolylineFromPointList(ptListFeatureline);

                Polyline3d waterdropPolyline = PolylineUtils.Create3DPolylineFromPointList(waterDrop.Point3dListDrip);

                waterDropCalc = new WaterdropCalc(waterdropPolyline, polyline3d, Convert.ToInt32(txtIntersection.Text));

                // An invalid calculation ends the click and leaves the earlier result labels in
                // place.
                if (!waterDropCalc.IsValid) { return; }

                aquaplane = new Aquaplane(acDBDoc, waterDropCalc, this);

                if (aquaplane != null) {
                    aquaplane.AddTransientGraphicsSegments();
                }

                lblAquaplaningResult.Text = aquaplane.Result;
                lblAquaplaningCalcs1.Text = aquaplane.Calcs1;
                lblAquaplaningCalcs2.Text = aquaplane.Calcs2;

                // Last segment determines state lbls forecolour.
                int intLastIndex = aquaplane.AquaplaneSegments.Count - 1;

                // The depth of the last segment is compared with the limit, and equal counts as
                // passing. For example, a depth of 4.6 against a limit of "4" turns the labels
                // IndianRed, while against "5" they are ForestGreen.
                if (this.aquaplane.AquaplaneSegments[intLastIndex].Depth > Convert.ToDouble(this.Limit)) {
                    lblAquaplaningResult.ForeColor = Color.IndianRed;
                    lblAquaplaningCalcs1.ForeColor = Color.IndianRed;
                    lblAquaplaningCalcs2.ForeColor = Color.IndianRed;
                }
                else {
                    lblAquaplaningResult.ForeColor = Color.ForestGreen;
                    lblAquaplaningCalcs1.ForeColor = Color.ForestGreen;
                    lblAquaplaningCalcs2.ForeColor = Color.ForestGreen;
                }

                    tr.Commit();

                }
            }

        }

        /// <summary>
        /// Fills the combo box with TIN surfaces only and selects the first one. Its surface IDs
        /// are kept in surfaceoIds for GetCurrentSurfaceFromComboBox.
        /// </summary>
        private void InitialiseComboBoxSurface(ComboBox comboBox) {

            surfaceoIds = civDoc.GetSurfaceIds();

            using (Transaction tr = acDBDoc.TransactionManager.StartTransaction()) {

                // Add TIN Surafces to combo.
                foreach (ObjectId oId in surfaceoIds) {

                    Autodesk.Civil.DatabaseServices.Surface surface = tr.GetObject(oId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Surface;

                    // Surfaces of other types are skipped, so indexes in the combo box do not line
                    // up with surfaceoIds.
                    if (surface is TinSurface) {
                        comboBox.Items.Add(surface.Name);
                    }

                }

                tr.Commit();

            }

            // Initialise combo with first surface.
            try {
                if (comboBox.Items.Count > 0) {
                    // Changing the index from -1 to 0 already fires SelectedIndexChanged, so the
                    // explicit call below repeats that lookup.
                    comboBox.SelectedIndex = 0;
                }
            }
            catch (Exception) {
                throw;
            }

            // Initialise combo with first surface.
            GetCurrentSurfaceFromComboBox(cmbSurface, ref tinSurface);

        }

        /// <summary>
        /// Finds the TIN surface whose name matches the selected item, ignoring case. For example,
        /// "eg" matches a surface named "EG". The match is written straight to the static field. If
        /// no surface matches, the previous surface stays.
        /// </summary>
        private void GetCurrentSurfaceFromComboBox(ComboBox comboBox, ref TinSurface surface) {

            using (Transaction tr = acDBDoc.TransactionManager.StartTransaction()) {

                foreach (ObjectId surfaceId in surfaceoIds) {

                    TinSurface tinSurface = tr.GetObject(surfaceId, OpenMode.ForRead)
                        as TinSurface;

                    // The non-null check comes first, so surfaces that are not TIN never reach the
                    // name comparison.
                    if (tinSurface != null && tinSurface.Name.ToUpper() == comboBox.SelectedItem.ToString().ToUpper()) {
                        frmDrip.tinSurface = tinSurface;
                        break;
                    }

                }

                tr.Commit();

            }

        }

        private void btnTerminator_Click(object sender, EventArgs e) {

            lblWarnings.Text = "";

            using (acDoc.LockDocument()) {

                Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

                // The form is disabled while the user picks in the drawing, so its buttons cannot
                // start a second operation.
                this.Enabled = false;

                // If the selection fails, the previous point list and terminator text are kept.
                if (SelectionUtils.SelectValidFeatureLine()) {
                    ptListFeatureline = null;

                    ProfileUtils PRF = new ProfileUtils();
                    // The point list is built from the selection result that SelectionUtils
                    // stored.
                    ptListFeatureline = PRF.CreatePointListFactory(SelectionUtils.resFL);

                    // No points, e.g. no feature line under the pick box: no terminator is left.
                    if (ptListFeatureline.Count == 0) {
                        ptListFeatureline = null;
                        this.txtTerminator.Text = "";
                        this.Enabled = true;
                        return;
                    }

                    // The label names the owner of the feature line: the corridor for a corridor
                    // feature line, otherwise the site, for example "Site1->FL1".
                    if (PRF.IsCorridor == true) {
                        this.txtTerminator.Text = PRF.CorridorName + "->" + PRF.FeaturelineName;
                    }
                    else {
                        this.txtTerminator.Text = PRF.SiteName + "->" + PRF.FeaturelineName;
                    }
                }

                this.Enabled = true;

            } // DocLock

        }

        private void btnPoint_Click(object sender, EventArgs e) {

            lblWarnings.Text = "";

            if (aquaplane != null) {
                aquaplane.ClearTransientGraphics();
            }

            // A new start point makes any earlier result stale, so Report requires Drip to run
            // again.
            aquaplane = null;

            try {

                using (acDoc.LockDocument()) {

                    // Return focus to the active AutoCAD view area.
                    Autodesk.AutoCAD.Internal.Utils.SetFocusToDwgView();

                    this.Enabled = false;

                    PromptPointResult result;
                    // AllowNone lets Enter end the loop with status None, just as Esc ends it with
                    // Cancel.
                    PromptPointOptions options = new PromptPointOptions("") { AllowNone = true };

                    // Keeps asking for points until the user ends the prompt. Each pick replaces
                    // the flow path, so only the last picked point is kept in waterDrop.
                    do {

                        options.Message = "\nEnter the start point of the flowpath: ";
                        options.AllowNone = true;

                        result = acDoc.Editor.GetPoint(options);
                        Point3d pickedPoint3D = result.Value;

                        if (result.Status == PromptStatus.Cancel || result.Status != PromptStatus.OK) {
                            break;
                        }

                        // Coordinates are stored to three decimals. btnDrip_Click parses them back
                        // and the XML record saves them.
                        txtCoordX.Text = pickedPoint3D.X.ToString("0.000");
                        txtCoordY.Text = pickedPoint3D.Y.ToString("0.000");

                        ed.WriteMessage(": " + txtCoordX.Text + "," + txtCoordY.Text);

                        // Clear transients before (re)creating new transients for the new waterdrop and aquaplane.
                        if (waterDrop != null) {
                            waterDrop.ClearTransientGraphics();
                        }
                        if (aquaplane != null) {
                            aquaplane.ClearTransientGraphics();
                        }

                        // Perform transaction.
                        using (Transaction tr = acDBDoc.TransactionManager.StartTransaction()) {

                            Point2d ptReferencePoint2D = new Point2d(result.Value.X, result.Value.Y);

                            // Traces the flow path over the surface currently chosen in
                            // cmbSurface.
                            waterDrop = new Waterdrop(acDBDoc, tr, tinSurface, ptReferencePoint2D);

                            tr.Commit();
                            tr.Dispose();
                        }

                        // A valid flow path is drawn as a polyline. An invalid one is marked with
                        // a red cross at the picked point.
                        if (waterDrop.IsValid) { waterDrop.AddTransientGraphicsPolyline(); }
                        else { waterDrop.AddTransientGraphicsRedCross(); }

                    } while (result.Status == PromptStatus.OK);

                } // DocLock

            }
            catch (Exception) {

                // On any error, the transient graphics are removed and the form is enabled again
                // below.
                if (waterDrop != null) {
                    waterDrop.ClearTransientGraphics();
                }

                if (aquaplane != null) {
                    aquaplane.ClearTransientGraphics();
                }
            }

            this.Enabled = true;
        }


        private void frmDrip_FormClosing(object sender, FormClosingEventArgs e) {

            // Resets Commands.counter so the command can open the window again.
            Commands.counter = 0;

            // Transient graphics are not part of the drawing, so they are cleared here before the
            // form goes away.
            if (waterDrop != null) {
                waterDrop.ClearTransientGraphics();
            }

            if (aquaplane != null) {
                aquaplane.ClearTransientGraphics();
            }

        }

        /// <summary>
        /// Changing the design speed or the friction checkbox re-derives the limit immediately.
        /// </summary>
        private void cmbDesignSpeed_SelectedIndexChanged(object sender, EventArgs e) {

            UpdateLimitFromDesignSpeedFriction(cmbDesignSpeed.SelectedItem.ToString(), chkFriction.Checked);
        }

        private void chkFriction_CheckedChanged(object sender, EventArgs e) {

            UpdateLimitFromDesignSpeedFriction(cmbDesignSpeed.SelectedItem.ToString(), chkFriction.Checked);
        }

        /// <summary>
        /// Derives the limit in mm. A speed below 80 without high friction gives "5". Any other
        /// case gives "4": for example, 70 with friction gives "4", and 80 without friction gives
        /// "4". Text that does not parse leaves the limit unchanged.
        /// </summary>
        private void UpdateLimitFromDesignSpeedFriction(string txt, bool friction) {

            if (int.TryParse(txt, out int i)) {
                if (i < 80 && (friction == false)) {
                    txtLimit.Text = "5";
                    this.Limit = "5";
                }
                else {
                    txtLimit.Text = "4";
                    this.Limit = "4";
                }
            }
        }

        private void btnReport_Click(object sender, EventArgs e) {

            if (aquaplane == null) {
                lblWarnings.Text = "Aquaplaning not valid. Please calculate.";
                return;
            }

            // Only a valid result is handed to ExcelUtils along with the form and document.
            if (aquaplane.IsValid) {
                ExcelUtils xlsx = new ExcelUtils(this, aquaplane, acDoc);
            }

        }

        private void cmbSurface_SelectedIndexChanged(object sender, EventArgs e) {

            // Keeps tinSurface in step with the selection, so the next picked point uses this
            // surface.
            GetCurrentSurfaceFromComboBox(cmbSurface, ref tinSurface);
        }
    }
}
