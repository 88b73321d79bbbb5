/*
 * Holds the style appearances offered by the conditional formatting style picker. There is a fixed
 * set of default styles built from the palette arrays, followed by recent styles that are loaded
 * from and saved to isolated storage. Both live in one lazily created AppearancesManager, indexed
 * with default styles first and recent styles after them, so every lookup goes through
 * ConvertEnumToIndex. A single drop-down and popup are created on demand and attached to whichever
 * StyleSelectorDropDownButton calls HookupDropDown, and selections are pushed back to that owner.
 * Colorized images are cached per image type and color and handed out as clones, and disposal
 * saves the recent styles before releasing everything else.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;

namespace Infragistics.Win.SupportDialogs.ConditionalFormatting
{
    internal class StyleAppearancesManager : DisposableObject
    {
        #region [Constants]
        /// <summary>
        /// Counts of DefaultStyle and RecentStyle members, set in the constructor. The first is the
        /// offset of the recent slots in the appearance index; the second sizes the list built by
        /// GetRecentAppearances.
        /// </summary>
        internal readonly int NUMBEROFDEFAULTSTYLES;
        internal readonly int NUMBEROFRECENTSTYLES;
        /// <summary>
        /// Each recent style is stored in its own file, named by this prefix plus the enum member
        /// name, for example Infragistics_ConditionalFormatting_RecentStyle1.
        /// </summary>
        private const string IsolatedStorageFileNamePrefix = "Infragistics_ConditionalFormatting_";
        #endregion

        #region [Members]
        private AppearancesManager appearancesManager;
        private StyleSelectorDropDown dropDownControl;
        private System.Runtime.Serialization.IFormatter formatter;
        private UltraPopupControlContainer popup;
        private string defaultFontName;
        private float? defaultFontSize;
        /// <summary>
        /// Parallel caches keyed by image type: the color an image was tinted with, and the image
        /// itself. The cached images belong to this manager and are disposed in OnDispose; callers
        /// only ever get clones.
        /// </summary>
        private Dictionary<ColorizedImage, Color> colorizedImageColorDictionary;
        private Dictionary<ColorizedImage, Image> colorizedImageDictionary;
        /// <summary>
        /// Isolated storage scope for the recent-style files; the constructor drops the Domain part
        /// when the app domain has no evidence.
        /// </summary>
        private System.IO.IsolatedStorage.IsolatedStorageScope scope = System.IO.IsolatedStorage.IsolatedStorageScope.User | System.IO.IsolatedStorage.IsolatedStorageScope.Domain | System.IO.IsolatedStorage.IsolatedStorageScope.Assembly;
        /// <summary>
        /// Static, so the rotation in GetNextDefaultStyle continues across all manager instances.
        /// Starting at Style24 makes the first call wrap to Style01.
        /// </summary>
        private static DefaultStyle LastAssignedDefaultStyle = DefaultStyle.Style24;
        #endregion

        /// <summary>
        /// Created on first use as a SOAP formatter with simple assembly names and the custom
        /// binder. The same instance is reused for every read and write of recent-style files.
        /// </summary>
        private System.Runtime.Serialization.IFormatter Formatter
        {
            get
            {
                if (formatter == null)
                {
                    formatter = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();
                    ((System.Runtime.Serialization.Formatters.Soap.SoapFormatter)formatter).AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    formatter.Binder = new Serialization.Binder();
                }
                return formatter;
            }
        }


        #region [Default Color Palette]
        /// <summary>
        /// Each palette array has 24 entries. GetDefaultBackColor and GetDefaultForeColor read the
        /// same index from the red, green and blue arrays, using the index PopulateDefaultStyles
        /// passes for each default style.
        /// </summary>
        private readonly int[] BackColorPaletteR = new int[] {
            0xfd,0xf3,0xfa,0xfe,0xf8,0xff,
            0xd3,0x48,0x79,0xf7,0x9e,0xff,
            0xff,0xf8,0xf5,0xf9,0xf9,0xf5,
            0xfd,0xa4,0x21,0xa8,0x49,0x44
        }; // red

        private readonly int[] BackColorPaletteG = new int[] {
            0xf2,0xf7,0xf8,0xf9,0xf5,0xf9,
            0x40,0x89,0x3b,0x90,0x73,0x6a,
            0xf9,0xfb,0xfc,0xf9,0xf9,0xfc,
            0xbd,0xba,0x6e,0xa8,0x49,0xac
        }; // gre

        private readonly int[] BackColorPaletteB = new int[] {
            0xf3,0xf2,0xfc,0xf3,0xfa,0xfa,
            0x4b,0x2d,0xac,0x36,0xc1,0x6f,
            0xec,0xee,0xfe,0xf9,0xf9,0xfe,
            0x48,0x29,0x99,0xa8,0x49,0xd6
        }; // blu

        private readonly int[] ForeColorPaletteR = new int[] {
            0xd3,0x48,0x79,0xf7,0x9e,0xff,
            0xfd,0xf3,0xfa,0xfe,0xf8,0xff,
            0xfd,0xa4,0x21,0xa8,0x49,0x44,
            0xff,0xf8,0xf5,0xf9,0xf9,0xf5
        }; // red

        private readonly int[] ForeColorPaletteG = new int[] {
            0x40,0x89,0x3b,0x90,0x73,0x6a,
            0xdf,0xf7,0xf8,0xf9,0xf5,0xf9,
            0xbd,0xba,0x6e,0xa8,0x49,0xac,
            0xf9,0xfb,0xfc,0xf9,0xf9,0xfc
        }; // gre

        private readonly int[] ForeColorPaletteB = new int[] {
            0x4b,0x2d,0xac,0x36,0xc1,0x6f,
            0xf3,0xf2,0xfc,0xf3,0xfa,0xfa,
            0x48,0x29,0x99,0xa8,0x49,0xd6,
            0xec,0xee,0xfe,0xf9,0xf9,0xfe
        }; // blu
        #endregion

        #region [Constructor]        
        internal StyleAppearancesManager()
        {
            this.NUMBEROFDEFAULTSTYLES = Enum.GetValues(typeof(DefaultStyle)).Length;
            this.NUMBEROFRECENTSTYLES = Enum.GetValues(typeof(RecentStyle)).Length;
            // Domain-scoped isolated storage needs evidence for the app domain to identify the
            // store, so without any evidence the scope falls back to user plus assembly.
            if (System.AppDomain.CurrentDomain.Evidence.Count == 0)
            {
                this.scope = System.IO.IsolatedStorage.IsolatedStorageScope.User | System.IO.IsolatedStorage.IsolatedStorageScope.Assembly;

            }
        }

        /// <summary>
        /// Keeps the component for the Grid property; OnDispose only drops the reference and does
        /// not dispose it.
        /// </summary>
        internal StyleAppearancesManager(System.ComponentModel.IComponent grid) : this()
        {
            this.grid = grid;
        }
        #endregion

        protected override void OnDispose()
        {
            // Must run before the appearance manager is disposed and nulled below. The save
            // returns early when appearancesManager is null and would otherwise write nothing.
            SaveRecentStylesToIsolatedStorage();

            if (popup != null)
            {
                if (popup.IsDisplayed)
                    popup.Close();
                popup.PopupControl = null;
                popup.Dispose();
                popup = null;
            }

            if (dropDownControl != null)
            {
                // Unsubscribes before disposing, so the drop-down keeps no handler pointing back
                // at this manager.
                this.dropDownControl.SelectedStyleChanged -= new Infragistics.Win.SupportDialogs.ConditionalFormatting.StyleSelectorDropDown.SelectedStyleChangedEventHandler(OnSelectedStyleChanged);
                dropDownControl.Dispose();
                dropDownControl = null;
            }

            if (appearancesManager != null)
            {
                appearancesManager.Dispose();
                appearancesManager = null;
            }

            if (colorizedImageColorDictionary != null)
            {
                colorizedImageColorDictionary.Clear();
                colorizedImageColorDictionary = null;
            }

            if (colorizedImageDictionary != null)
            {
                // The cached originals are owned here; clones given to callers are theirs to
                // dispose.
                foreach (Image image in colorizedImageDictionary.Values)
                {
                    image.Dispose();
                }
                colorizedImageDictionary.Clear();
                colorizedImageDictionary = null;
            }

            if (grid != null)
            {
                grid = null;
            }
        }

        #region [Properties]
        private AppearancesManager AppearancesManager
        {
            get
            {
                // The field must be assigned before the Populate calls because they read this
                // property. If the field were still null, each access would build a new manager
                // and recurse.
                if (appearancesManager == null)
                {
                    // The order of this array matches ConvertEnumToIndex: default styles occupy
                    // the first slots and recent styles follow.
                    Enum[] enums = new Enum[] 
                    {
                        DefaultStyle.Style01, DefaultStyle.Style02, DefaultStyle.Style03, DefaultStyle.Style04, 
                        DefaultStyle.Style05, DefaultStyle.Style06, DefaultStyle.Style07, DefaultStyle.Style08, 
                        DefaultStyle.Style09, DefaultStyle.Style10, DefaultStyle.Style11, DefaultStyle.Style12, 
                        DefaultStyle.Style13, DefaultStyle.Style14, DefaultStyle.Style15, DefaultStyle.Style16, 
                        DefaultStyle.Style17, DefaultStyle.Style18, DefaultStyle.Style19, DefaultStyle.Style20, 
                        DefaultStyle.Style21, DefaultStyle.Style22, DefaultStyle.Style23, DefaultStyle.Style24, 

                        RecentStyle.RecentStyle1, RecentStyle.RecentStyle2, RecentStyle.RecentStyle3, 
                        RecentStyle.RecentStyle4, RecentStyle.RecentStyle5, RecentStyle.RecentStyle6 
                    };

                    appearancesManager = new AppearancesManager(enums);

                    PopulateDefaultStyles();
                    PopulateRecentStyles();
                }
                return appearancesManager;
            }
        }
        
        private StyleSelectorDropDown DropDownControl
        {
            get
            {
                // The drop-down is shared by every owner hooked up through HookupDropDown. Its
                // selection event is subscribed once here and removed in OnDispose.
                if (dropDownControl == null)
                {
                    dropDownControl = new StyleSelectorDropDown(this);
                    dropDownControl.SelectedStyleChanged += new Infragistics.Win.SupportDialogs.ConditionalFormatting.StyleSelectorDropDown.SelectedStyleChangedEventHandler(OnSelectedStyleChanged);
                }
                return dropDownControl;
            }
        }

        /// <summary>
        /// Turns the drop-down's selection into an appearance on the owner button. Null resets it,
        /// a DefaultStyle value is looked up in the default slots, an AppearanceBase is passed on
        /// as is, and any other type is ignored.
        /// </summary>
        private void OnSelectedStyleChanged(object sender, EventArgs e) 
        {
            StyleSelectorDropDown ssdd = (StyleSelectorDropDown)sender;
            if (ssdd.SelectedStyle == null)
            {
                ssdd.Owner.ResetSelectedStyle();
                return;
            }

            if (ssdd.SelectedStyle is DefaultStyle)
            {
                ssdd.Owner.SelectedStyle = this.GetDefaultAppearance((DefaultStyle)ssdd.SelectedStyle);
                return;
            }

            if (ssdd.SelectedStyle is AppearanceBase)
            {
                ssdd.Owner.SelectedStyle = ssdd.SelectedStyle as AppearanceBase;
                return;
            }
        }

        private UltraPopupControlContainer Popup
        {
            get
            {
                // Created once and shared. Opening it moves focus into the drop-down through
                // popup_Opened.
                if (popup == null)
                {
                    popup = new UltraPopupControlContainer();
                    popup.PopupControl = this.DropDownControl;
                    popup.Opened += new EventHandler(popup_Opened);
                }
                return popup;
            }
        }

        /// <summary>
        /// Both default font values stay null until InitializeDefaultFont is called.
        /// </summary>
        internal string DefaultFontName 
        {
            get 
            { 
                return this.defaultFontName;
            } 
        }

        internal float? DefaultFontSize
        {
            get 
            {
                return this.defaultFontSize;
            } 
        }

        private System.ComponentModel.IComponent grid;
        internal System.ComponentModel.IComponent Grid
        {
            get
            {
                return this.grid;
            }
        }
        #endregion

        #region [Methods]

        /// <summary>
        /// Maps a style enum to its slot in the AppearancesManager. A DefaultStyle maps to its
        /// numeric value, and a RecentStyle maps to that value plus the default count. Example:
        /// with 24 default styles, a RecentStyle whose value is 0 maps to slot 24. Any other enum
        /// maps to its raw value.
        /// </summary>
        private int ConvertEnumToIndex(Enum val)
        {
            if (val is DefaultStyle)
            {
                // DefaultStyles start at 0
                return Convert.ToInt32(val);
            }
            else if (val is RecentStyle)
            {
                // RecentStyles are after the Default styles
                return this.NUMBEROFDEFAULTSTYLES + Convert.ToInt32(val);
            }
            return Convert.ToInt32(val);
        }

        /// <summary>
        /// Keeps at most one image per type, tinted with the color last asked for. A request with
        /// the same color returns a clone of the cached image. A different color disposes and drops
        /// the cached image, then tints a new one through Utilities.GetColorizedImage. Returns null
        /// when that call yields no image, and nothing is cached in that case.
        /// </summary>
        private Image GetColorizedImage(ColorizedImage colorizedImageType, Color foreColor)
        {
            if (this.colorizedImageColorDictionary == null)
                this.colorizedImageColorDictionary = new Dictionary<ColorizedImage, Color>();
            if (this.colorizedImageDictionary == null)
                this.colorizedImageDictionary = new Dictionary<ColorizedImage, Image>();

            Color colorizedWithColor;
            if (this.colorizedImageColorDictionary.TryGetValue(colorizedImageType, out colorizedWithColor))
            {
                if (foreColor.Equals(colorizedWithColor))
                {
                    // we have an image that has been colorized with this color, return it (cloned, in case they try to modify it)
                    return this.colorizedImageDictionary[colorizedImageType].Clone() as Image;
                }
                else
                {
                    // we don't have an image that is colorized with the desired color, so remove it
                    this.colorizedImageColorDictionary[colorizedImageType] = Color.Empty;
                    this.colorizedImageDictionary[colorizedImageType].Dispose();
                    this.colorizedImageDictionary.Remove(colorizedImageType);
                }
            }

            // if we got here we need to create a new image.
            Image resultImage = Utilities.GetColorizedImage(colorizedImageType, foreColor);
            if (resultImage != null)
            {
                this.colorizedImageColorDictionary[colorizedImageType] = foreColor;
                this.colorizedImageDictionary[colorizedImageType] = resultImage;
            }
            // The cache keeps the original and returns a copy, so a caller that disposes or edits
            // its image leaves the cache intact.
            return resultImage != null ? resultImage.Clone() as Image : null;
        }

        private static bool IsSameStyle(AppearanceBase appearance1, AppearanceBase appearance2)
        {
            // Both arguments are cast to Appearance, so each must be an Appearance instance.
            return Appearance.Compare((Appearance)appearance1, (Appearance)appearance2, null, null);
        }

        /// <summary>
        /// Builds one Appearance per DefaultStyle, with back and fore colors taken from the palette
        /// at that style's index; only these two properties are set.
        /// </summary>
        private void PopulateDefaultStyles()
        {

            foreach (DefaultStyle ds in Enum.GetValues(typeof(DefaultStyle)))
            {
                int index = ConvertEnumToIndex(ds);
                AppearanceBase appearance = new Appearance();
                appearance.BackColor = this.GetDefaultBackColor(index);
                appearance.ForeColor = this.GetDefaultForeColor(index);
                this.AppearancesManager.SetAppearance(index, appearance);
            }
        }

        /// <summary>
        /// Fills the recent slots from isolated storage. A slot stays unset when its file is
        /// missing or cannot be deserialized. A file holding something other than an Appearance
        /// stores null, because of the as cast. Storage and security failures end the load
        /// silently, leaving the remaining slots unset.
        /// </summary>
        private void PopulateRecentStyles()
        {
            try
            {
                System.IO.IsolatedStorage.IsolatedStorageFile store = System.IO.IsolatedStorage.IsolatedStorageFile.GetStore(scope, null, null);

                foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
                {
                    string filename = IsolatedStorageFileNamePrefix + rs.ToString();
                    // GetFileNames with the exact file name serves as an existence check before
                    // the file is opened.
                    if (store.GetFileNames(filename).Length > 0)
                    {
                        System.IO.IsolatedStorage.IsolatedStorageFileStream dataFile = null;
                        try
                        {
                            dataFile = new System.IO.IsolatedStorage.IsolatedStorageFileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, store);
                            Appearance appearance = this.Formatter.Deserialize(dataFile) as Appearance;
                            this.AppearancesManager.SetAppearance(ConvertEnumToIndex(rs), appearance);
                        }
                        catch (System.Runtime.Serialization.SerializationException)
                        {
                            // a file that cannot be read (another format) leaves the slot empty
                        }
                        finally
                        {
                            if (dataFile != null)
                                dataFile.Close();
                        }
                    }
                }

                store.Close();
            }
            catch (System.IO.IsolatedStorage.IsolatedStorageException)
            {
                // no isolated storage is used
            }
            catch (System.Security.SecurityException)
            {
                // no storage rights are available
            }
           
        }

        /// <summary>
        /// Writes each recent style that has at least one render or text alignment property set,
        /// overwriting any earlier file through FileMode.Create. Returns at once when the
        /// appearance manager was never created: no recent style was loaded or changed, and reading
        /// the property would build a manager just to save it.
        /// </summary>
        private void SaveRecentStylesToIsolatedStorage()
        {
            if (this.appearancesManager == null)
            {
                return;
            }

            try
            {
                System.IO.IsolatedStorage.IsolatedStorageFile store = System.IO.IsolatedStorage.IsolatedStorageFile.GetStore(scope, null, null);

                foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
                {
                    string filename = string.Format("{0}{1}", IsolatedStorageFileNamePrefix, rs.ToString());
                    AppearanceBase appearance = this.GetRecentAppearance(rs);
                    if (appearance != null && appearance.HavePropertiesBeenSet(AppearancePropFlags.AllRender | AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign))
                    {
                        System.IO.IsolatedStorage.IsolatedStorageFileStream dataFile = null;
                        try
                        {
                            dataFile = new System.IO.IsolatedStorage.IsolatedStorageFileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write, store);
                            this.Formatter.Serialize(dataFile, appearance);
                        }
                        finally
                        {
                            if (dataFile != null)
                                dataFile.Close();
                        }
                    }
                }

                store.Close();
            }
            catch (System.IO.IsolatedStorage.IsolatedStorageException)
            {
                // no isolated storage is used
            }
            catch (System.Security.SecurityException)
            {
                // no storage rights are available
            }
        }

        /// <summary>
        /// Inserts the appearance at RecentStyle1 and pushes each occupied slot's appearance down
        /// one, like a most-recently-used list. When the appearance already is a recent style, the
        /// shift stops at its old slot so it is not kept twice. Example: with slots A,B,C,D,E,F,
        /// adding C (found at RecentStyle3) gives C,A,B,D,E,F, while adding a new X gives
        /// X,A,B,C,D,E and F drops out.
        /// </summary>
        internal void AddRecentAppearance(AppearanceBase appearance)
        {
            RecentStyle existingRecentStyle;
            bool found = this.IsRecentStyle(appearance, out existingRecentStyle);

            AppearanceBase carryOver = appearance;
            foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
            {
                int index = ConvertEnumToIndex(rs);
                // Reading the property here creates the manager on first use, so the field can be
                // used directly below. Slots without an appearance are skipped by the shift.
                if (AppearancesManager.HasAppearance(index))
                {
                    AppearanceBase tempSaveOff = this.appearancesManager.GetAppearance(index);
                    this.appearancesManager.SetAppearance(index, carryOver);
                    carryOver = tempSaveOff;
                }

                if (found && rs == existingRecentStyle)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes each recent style's file and resets its slot, so both the stored and the
        /// in-memory recent styles are emptied.
        /// </summary>
        internal void ClearAllRecentStyles()
        {
            try
            {                
                System.IO.IsolatedStorage.IsolatedStorageFile store = System.IO.IsolatedStorage.IsolatedStorageFile.GetStore(scope, null, null);
                foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
                {
                    string filename = IsolatedStorageFileNamePrefix + rs.ToString();
                    string[] fileNames = store.GetFileNames(filename);
                    if (fileNames.Length > 0)
                    {
                        store.DeleteFile(fileNames[0]);
                    }

                    int index = ConvertEnumToIndex(rs);
                    if (AppearancesManager.HasAppearance(index))
                    {
                        AppearancesManager.ResetAppearance(index);
                    }
                }

                store.Close();
            }
            catch (System.IO.IsolatedStorage.IsolatedStorageException)
            {
                // no isolated storage is used
            }
            catch (System.Security.SecurityException)
            {
                // no storage rights are available
            }
        }

        internal AppearanceBase GetAppearance(int index)
        {
            return AppearancesManager.GetAppearance(index);
        }

        internal AppearanceBase GetDefaultAppearance(DefaultStyle defaultStyle)
        {
            return this.GetAppearance(ConvertEnumToIndex(defaultStyle));
        }

        /// <summary>
        /// Tints the image with the fore color the control resolves; only UltraButton and
        /// UltraCheckEditor are asked for one. Any other control, or a color that stays empty,
        /// falls back to Control.DefaultForeColor.
        /// </summary>
        internal Image GetImage(ColorizedImage colorizedImageType, Control control)
        {
            AppearanceData appData = new AppearanceData();
            AppearancePropFlags propFlags = AppearancePropFlags.ForeColor;

            UltraButton ultraButton = control as UltraButton;
            if (ultraButton != null)
                ultraButton.ResolveAppearance(ref appData, ref propFlags);

            UltraCheckEditor ultraCheckEditor = control as UltraCheckEditor;
            if (ultraCheckEditor != null)
                ultraCheckEditor.ResolveAppearance(ref appData, ref propFlags);

            Color foreColor = appData.ForeColor;
            if (foreColor.IsEmpty)
                foreColor = Control.DefaultForeColor;
            
            return this.GetColorizedImage(colorizedImageType, foreColor);
        }

        /// <summary>
        /// Advances through the default styles one step per call. Example: after Style24 the
        /// increment goes past Style24 and wraps to Style01, so the very first call returns
        /// Style01's appearance.
        /// </summary>
        internal AppearanceBase GetNextDefaultStyle()
        {
            StyleAppearancesManager.LastAssignedDefaultStyle = StyleAppearancesManager.LastAssignedDefaultStyle + 1;
            if (LastAssignedDefaultStyle > DefaultStyle.Style24)
            {
                StyleAppearancesManager.LastAssignedDefaultStyle = DefaultStyle.Style01;
            }

            return this.GetDefaultAppearance(StyleAppearancesManager.LastAssignedDefaultStyle);
        }

        internal AppearanceBase GetRecentAppearance(RecentStyle style)
        {
            int index = ConvertEnumToIndex(style);
            return this.AppearancesManager.GetAppearance(index);
        }

        internal IList<AppearanceBase> GetRecentAppearances()
        {
            // Items follow RecentStyle order, so index 0 holds RecentStyle1's appearance.
            List<AppearanceBase> recentAppearances = new List<AppearanceBase>(this.NUMBEROFRECENTSTYLES);

            foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
            {
                recentAppearances.Add(this.GetRecentAppearance(rs));
            }
            return recentAppearances;
        }

        /// <summary>
        /// One drop-down and one popup serve all owners. Hooking up reassigns the drop-down's
        /// Owner, so selections go to the button hooked up last.
        /// </summary>
        internal void HookupDropDown(StyleSelectorDropDownButton owner)
        {
            this.DropDownControl.Owner = owner;
            owner.PopupItem = this.Popup;
        }

        internal void InitializeDefaultFont(string fontName, float fontSize)
        {
            this.defaultFontName = fontName;
            this.defaultFontSize = fontSize;
        }

        /// <summary>
        /// Returns the first default style whose appearance compares equal. When none does, or the
        /// appearance is null, it returns false and sets the out value to Style01.
        /// </summary>
        internal bool IsDefaultStyle(AppearanceBase appearance, out DefaultStyle defaultStyle)
        {
            defaultStyle = DefaultStyle.Style01;
            if (appearance != null)
            {
                foreach (DefaultStyle ds in Enum.GetValues(typeof(DefaultStyle)))
                {
                    if (StyleAppearancesManager.IsSameStyle(appearance, this.GetDefaultAppearance(ds)))
                    {
                        defaultStyle = ds;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search over the recent slots. When nothing matches, it returns false and sets the
        /// out value to RecentStyle1.
        /// </summary>
        internal bool IsRecentStyle(AppearanceBase appearance, out RecentStyle recentStyle)
        {
            recentStyle = RecentStyle.RecentStyle1;
            if (appearance != null)
            {
                foreach (RecentStyle rs in Enum.GetValues(typeof(RecentStyle)))
                {
                    if (StyleAppearancesManager.IsSameStyle(appearance, this.GetRecentAppearance(rs)))
                    {
                        recentStyle = rs;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only detaches the popup from the button; the drop-down's Owner is left unchanged.
        /// </summary>
        internal void UnhookDropDown(StyleSelectorDropDownButton owner)
        {
            owner.PopupItem = null;
        }
        #endregion

        #region [Virtual Methods]
        /// <summary>
        /// Reads the palette entry for an index from 0 to 23; any other index throws
        /// IndexOutOfRangeException. Being virtual, it lets a derived class supply other colors for
        /// the default styles.
        /// </summary>
        protected virtual Color GetDefaultBackColor(int index)
        {
            return Color.FromArgb(this.BackColorPaletteR[index],
                this.BackColorPaletteG[index],
                this.BackColorPaletteB[index]);
        }

        protected virtual Color GetDefaultForeColor(int index)
        {
            return Color.FromArgb(this.ForeColorPaletteR[index],
                this.ForeColorPaletteG[index],
                this.ForeColorPaletteB[index]);
        }
        #endregion

        #region [Events]
        /// <summary>
        /// Moves focus into the drop-down once the popup is shown, so keyboard input reaches it.
        /// </summary>
        private void popup_Opened(object sender, EventArgs e)
        {
            this.DropDownControl.Focus();
        }
        #endregion
    }
}
