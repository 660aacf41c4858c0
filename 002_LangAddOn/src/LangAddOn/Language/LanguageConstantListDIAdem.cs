/*
 * Fills the Hashtable inherited from LanguageIdentifierList with DIAdem constant names. Each key
 * is a name in upper case and each value is the same name in its mixed-case spelling, such as
 * EANGLE090 to eAngle090. The constructor first passes fixed labels and a style to the base class,
 * then replaces m_HashMap with a fresh table and calls the private Init, which fills it in one run
 * of indexer assignments. Hashtable compares string keys case-sensitively by default, so a caller
 * finds an entry only by passing the upper-case form, and the stored value then gives back the
 * spelling to use. The headings in Init only group the lines for readers: the table keeps no
 * order, and the constructor ignores the bool that Init returns.
 */
using System.Collections;

namespace LangAddOn.Language
{
    /// <summary>
    /// Constant list of all DIAdem constants.
    /// </summary>
    public class LanguageConstantListDIAdem : LanguageIdentifierList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageConstantListDIAdem"/> class.
        /// </summary>
        public LanguageConstantListDIAdem()
            : base("DIAdemConstant", "DIAdemConstant", IntelliHelper.eStyle.None, "DIAdem Constant")
        {
            // The base constructor has already run, so this assignment replaces whatever it left
            // in m_HashMap, and this instance's constants start from an empty table. The argument
            // is only a starting capacity, not a limit: Hashtable grows by itself if Init adds
            // more entries than the capacity holds. Sizing it up front lets the long run of
            // assignments below proceed with less rehashing. No comparer is given, so string keys
            // are matched by exact, case-sensitive equality.
            m_HashMap = new Hashtable(1187);
            // Init has to come after the assignment above, because every line in it writes through
            // m_HashMap's indexer and would throw a NullReferenceException on a null table. Init
            // always returns true and the constructor discards that result, so the caller gets no
            // failure flag from the filling. Any exception raised during the filling would leave
            // the constructor instead.
            Init();
        }

        /// <summary>
        /// Initialization of the constant list.
        /// </summary>
        private bool Init()
        {
            // keys must be all in upper case

            // helper constants
            m_HashMap["EWORKERCREATED"] = "eWorkerCreated";
            // Init fills the table with plain indexer assignments: the key is the upper-case form
            // and the value is the spelling to hand back, as EWORKERSCRIPTSTARTING to
            // eWorkerScriptStarting. Setting through the indexer adds a key that is missing and
            // replaces the value of a key that is already present, without throwing. So if one
            // upper-case key were written twice, the later line would win without any warning.
            // Lookups match whole strings exactly, so EWORKERCREATED is found only when the caller
            // passes exactly that text.
            m_HashMap["EWORKERSCRIPTSTARTING"] = "eWorkerScriptStarting";
            m_HashMap["EWORKERSCRIPTFINISHED"] = "eWorkerScriptFinished";
            m_HashMap["EWORKERREMOVING"] = "eWorkerRemoving";

            // The undo-state names sit under the same helper heading as the worker names.
            // Upper-casing eUndoStateUninitialized gives exactly EUNDOSTATEUNINITIALIZED, the key
            // used here. A Hashtable matches whole keys only, so a partial word such as EUNDOSTATE
            // finds nothing, and a caller has to pass the full name.
            m_HashMap["EUNDOSTATEUNINITIALIZED"] = "eUndoStateUninitialized";
            m_HashMap["EUNDOSTATEINITIALIZED"] = "eUndoStateInitialized";
            m_HashMap["EUNDOSTATERECORDING"] = "eUndoStateRecording";
            m_HashMap["EUNDOSTATEPAUSED"] = "eUndoStatePaused";
            m_HashMap["EUNDOSTATEOVERFLOW"] = "eUndoStateOverflow";

            // ListField constants

            // described in help as other.common.enum.eCurveTransformDataType
            m_HashMap["E2DCURVETRANSFORMDATATYPEXY"] = "e2DCurveTransformDataTypeXY";
            // Digits and runs of capitals in a value are unchanged by upper-casing. For example,
            // e2DCurveTransformDataTypeXYY1 becomes the key E2DCURVETRANSFORMDATATYPEXYY1 by
            // raising only its lowercase letters. The 2D and 3D forms are separate keys, and a
            // lookup for one never returns the other.
            m_HashMap["E2DCURVETRANSFORMDATATYPEXYY1"] = "e2DCurveTransformDataTypeXYY1";
            m_HashMap["E2DCURVETRANSFORMDATATYPECXCY"] = "e2DCurveTransformDataTypeCXCY";
            m_HashMap["E3DCURVETRANSFORMDATATYPEXYZ"] = "e3DCurveTransformDataTypeXYZ";
            m_HashMap["E3DCURVETRANSFORMDATATYPEXYX1Y1"] = "e3DCurveTransformDataTypeXYX1Y1";
            m_HashMap["E3DCURVETRANSFORMDATATYPEXYZX1Y1Z1"] = "e3DCurveTransformDataTypeXYZX1Y1Z1";
            m_HashMap["E3DCURVETRANSFORMDATATYPECXCYCZ"] = "e3DCurveTransformDataTypeCXCYCZ";

            // described in help as other.common.enum.eAngle
            m_HashMap["EANGLE0"] = "eAngle0";
            // The digits are part of the name, not a number to be parsed, so EANGLE090 and EANGLE0
            // are simply different strings. A script word written as eAngle90 would upper-case to
            // EANGLE90, which has no entry here, and the lookup would miss. The unit names
            // EANGLEUNITDEGREE and EANGLEUNITRAD share this block with the rotation names.
            m_HashMap["EANGLE090"] = "eAngle090";
            m_HashMap["EANGLE180"] = "eAngle180";
            m_HashMap["EANGLE270"] = "eAngle270";
            m_HashMap["EANGLEUNITDEGREE"] = "eAngleUnitDegree";
            m_HashMap["EANGLEUNITRAD"] = "eAngleUnitRad";

            // reportObject.common.enum.e2DTableIndexShowMode
            m_HashMap["E2DTABLEINDEXMODEFIXED"] = "e2DTableIndexModeFixed";
            // A lookup returns the stored value word for word. Editing a value here therefore
            // changes the text a caller receives, while editing a key changes which upper-case
            // word can be found at all. For E2DTABLEINDEXMODEAUTOMATICLASTN the caller gets back
            // e2DTableIndexModeAutomaticLastN.
            m_HashMap["E2DTABLEINDEXMODEAUTOMATICMINIMUM"] = "e2DTableIndexModeAutomaticMinimum";
            m_HashMap["E2DTABLEINDEXMODEAUTOMATICMAXIMUM"] = "e2DTableIndexModeAutomaticMaximum";
            m_HashMap["E2DTABLEINDEXMODEAUTOMATICLASTN"] = "e2DTableIndexModeAutomaticLastN";
            m_HashMap["E2DTABLEINDEXMODEAUTOMATICALLYINCREASING"] = "e2DTableIndexModeAutomaticallyIncreasing";
            m_HashMap["E2DTABLEINDEXMODEAUTOMATICALLYROWHEIGTH"] = "e2DTableIndexModeAutomaticallyRowHeigth";

            // enum described within "Axis" docs
            m_HashMap["E3DTABLEINDEXMODEFIXED"] = "e3DTableIndexModeFixed";
            // The 3D index modes carry the E3DTABLE prefix, so they cannot clash with the 2D keys
            // above even where the last word is the same. E2DTABLEINDEXMODEFIXED and
            // E3DTABLEINDEXMODEFIXED are two separate entries.
            m_HashMap["E3DTABLEINDEXMODEAUTOMATIC"] = "e3DTableIndexModeAutomatic";
            m_HashMap["E3DTABLEINDEXMODECUSTOM"] = "e3DTableIndexModeCustom";

            // described in help as other.common.enum.ePageFormat
            m_HashMap["EPAGEFORMATA4"] = "ePageFormatA4";
            // The named paper sizes map the same way as the numbered ones, for example
            // EPAGEFORMATLEDGER to ePageFormatLedger. The A-series keys keep their digit, so
            // EPAGEFORMATA4 and EPAGEFORMATA3 differ in that one character only.
            m_HashMap["EPAGEFORMATA3"] = "ePageFormatA3";
            m_HashMap["EPAGEFORMATA5"] = "ePageFormatA5";
            m_HashMap["EPAGEFORMATLETTER"] = "ePageFormatLetter";
            m_HashMap["EPAGEFORMATEXECUTIVE"] = "ePageFormatExecutive";
            m_HashMap["EPAGEFORMATLEGAL"] = "ePageFormatLegal";
            m_HashMap["EPAGEFORMATLEDGER"] = "ePageFormatLedger";

            // enum defined in Axis (and subclasses)
            m_HashMap["ELEGENDICONALLCURVESTYLES"] = "eLegendIconAllCurveStyles";
            // The legend icon names differ only in the words after ELEGENDICON. Raising
            // eLegendIconBasicCurveStylesOnly to capitals gives ELEGENDICONBASICCURVESTYLESONLY,
            // which is the key stored here.
            m_HashMap["ELEGENDICONBASICCURVESTYLESONLY"] = "eLegendIconBasicCurveStylesOnly";
            m_HashMap["ELEGENDICONEXTENDEDCURVESTYLESONLY"] = "eLegendIconExtendedCurveStylesOnly";

            // E2DAXISONESYSTEM and E2DAXISNSYSTEMS are unrelated keys as far as the table is
            // concerned. A mistyped name gets null back from the Hashtable indexer rather than an
            // exception, so any caller has to check for a missing match.
            m_HashMap["E2DAXISONESYSTEM"] = "e2DAxisOneSystem";
            m_HashMap["E2DAXISNSYSTEMS"] = "e2DAxisNSystems";

            // The additional-style names run from None to OutlineBars. Each key is its value with
            // every letter raised to a capital, as E2DADDITIONALSTYLEOUTLINEBARS for
            // e2DAdditionalStyleOutlineBars.
            m_HashMap["E2DADDITIONALSTYLENONE"] = "e2DAdditionalStyleNone";
            m_HashMap["E2DADDITIONALSTYLESPIKES"] = "e2DAdditionalStyleSpikes";
            m_HashMap["E2DADDITIONALSTYLESTAIRS"] = "e2DAdditionalStyleStairs";
            m_HashMap["E2DADDITIONALSTYLEBARS"] = "e2DAdditionalStyleBars";
            m_HashMap["E2DADDITIONALSTYLEOUTLINEBARS"] = "e2DAdditionalStyleOutlineBars";

            // The error-bar names here and in the next two blocks form three sets: which side is
            // drawn, how the error is measured, and how the bar end looks. The table only stores
            // strings, so it keeps no record of which set a name belongs to.
            m_HashMap["EERRORBARNONE"] = "eErrorbarNone";
            m_HashMap["EERRORBARPOSITIVEANDNEGATIVE"] = "eErrorbarPositiveAndNegative";
            m_HashMap["EERRORBARPOSITIVE"] = "eErrorbarPositive";
            m_HashMap["EERRORBARNEGATIVE"] = "eErrorbarNegative";

            // The error-type values keep their inner capitals. Looking up
            // EERRORBARERRORTYPESTANDARDDEVIATION therefore returns
            // eErrorbarErrorTypeStandardDeviation with its word breaks restored.
            m_HashMap["EERRORBARERRORTYPEABSOLUTEERROR"] = "eErrorbarErrorTypeAbsoluteError";
            m_HashMap["EERRORBARERRORTYPEPERCENTAGE"] = "eErrorbarErrorTypePercentage";
            m_HashMap["EERRORBARERRORTYPESTANDARDDEVIATION"] = "eErrorbarErrorTypeStandardDeviation";
            m_HashMap["EERRORBARERRORTYPESTANDARDERROR"] = "eErrorbarErrorTypeStandardError";
            m_HashMap["EERRORBARERRORTYPEFROMCHANNEL"] = "eErrorbarErrorTypeFromChannel";

            // The two end styles are separate keys. EERRORBARDISPLAYCAP returns
            // eErrorbarDisplayCap, and no shorter form such as EERRORBARDISPLAY is stored.
            m_HashMap["EERRORBARDISPLAYCAP"] = "eErrorbarDisplayCap";
            m_HashMap["EERRORBARDISPLAYSPIKE"] = "eErrorbarDisplaySpike";

            // The polar and 2D shape names share last words such as LINE, SPIKES and DIFFERENTIAL,
            // but their prefixes differ. EPOLARSHAPELINE and E2DSHAPELINE are therefore separate
            // entries with separate values.
            m_HashMap["EPOLARSHAPELINE"] = "ePolarShapeLine";
            m_HashMap["EPOLARSHAPELINEANDPOINTS"] = "ePolarShapeLineAndPoints";
            m_HashMap["EPOLARSHAPESPIKES"] = "ePolarShapeSpikes";
            m_HashMap["EPOLARSHAPEDIFFERENTIAL"] = "ePolarShapeDifferential";

            // A lookup of E2DSHAPEBOXWHISKER returns e2DShapeBoxWhisker, while E2DSHAPEBOX finds
            // nothing. Hashtable keys match as whole strings, and Init stores no shorter shape key
            // of that form.
            m_HashMap["E2DSHAPELINE"] = "e2DShapeLine";
            m_HashMap["E2DSHAPELINEANDPOINTS"] = "e2DShapeLineAndPoints";
            m_HashMap["E2DSHAPESPIKES"] = "e2DShapeSpikes";
            m_HashMap["E2DSHAPEBARS"] = "e2DShapeBars";
            m_HashMap["E2DSHAPEOUTLINEBARS"] = "e2DShapeOutlineBars";
            m_HashMap["E2DSHAPEDIFFERENTIAL"] = "e2DShapeDifferential";
            m_HashMap["E2DSHAPECONSTANT"] = "e2DShapeConstant";
            // The horizontal variants are keys of their own next to the upright forms. Both
            // E2DSHAPEBARS and E2DSHAPEBARSHORIZONTAL are present, and each returns only its own
            // spelling.
            m_HashMap["E2DSHAPESPIKESHORIZONTAL"] = "e2DShapeSpikesHorizontal";
            m_HashMap["E2DSHAPEBARSHORIZONTAL"] = "e2DShapeBarsHorizontal";
            m_HashMap["E2DSHAPEOUTLINEBARSHORIZONTAL"] = "e2DShapeOutlineBarsHorizontal";
            m_HashMap["E2DSHAPESPECIALCOMBINATION"] = "e2DShapeSpecialCombination";
            m_HashMap["E2DSHAPECOORDINATE"] = "e2DShapeCoordinate";
            m_HashMap["E2DSHAPEFILLEDAREA"] = "e2DShapeFilledArea";
            m_HashMap["E2DSHAPEGROUPEDBARS"] = "e2DShapeGroupedBars";
            m_HashMap["E2DSHAPESTACKEDBARS"] = "e2DShapeStackedBars";
            m_HashMap["E2DSHAPEBOXWHISKER"] = "e2DShapeBoxWhisker";

            // E3DSHAPEMATRIX2D ends in a digit and a capital that upper-casing leaves alone. The
            // key and its value e3DShapeMatrix2D therefore differ only in the lowercase letters in
            // the middle.
            m_HashMap["E3DSHAPESURFACE"] = "e3DShapeSurface";
            m_HashMap["E3DSHAPEISOLINES"] = "e3DShapeIsolines";
            m_HashMap["E3DSHAPEWATERFALL"] = "e3DShapeWaterfall";
            m_HashMap["E3DSHAPEBARS"] = "e3DShapeBars";
            m_HashMap["E3DSHAPEMATRIX2D"] = "e3DShapeMatrix2D";
            m_HashMap["E3DSHAPESPIKES"] = "e3DShapeSpikes";
            m_HashMap["E3DSHAPELINE"] = "e3DShapeLine";
            m_HashMap["E3DSHAPEVECTOR"] = "e3DShapeVector";
            m_HashMap["E3DSHAPEPOINTS"] = "e3DShapePoints";
            m_HashMap["E3DSHAPECHARACTERISTICDIAGRAM"] = "e3DShapeCharacteristicDiagram";
            m_HashMap["E3DSHAPECOORDINATE"] = "e3DShapeCoordinate";

            // The two coordinate modes differ after ECOORDINATE, as FREE versus CHANNELBOUNDED. A
            // lookup returns eCoordinateFree or eCoordinateChannelBounded respectively.
            m_HashMap["ECOORDINATEFREE"] = "eCoordinateFree";
            m_HashMap["ECOORDINATECHANNELBOUNDED"] = "eCoordinateChannelBounded";

            // Six 2D bounding modes are stored here, including the local maximum and minimum.
            // Compare the shorter 3D list below.
            m_HashMap["E2DCOORDINATEBOUNDINGNEARESTVALUE"] = "e2DCoordinateBoundingNearestValue";
            m_HashMap["E2DCOORDINATEBOUNDINGINTERPOLATION"] = "e2DCoordinateBoundingInterpolation";
            m_HashMap["E2DCOORDINATEBOUNDINGABSOLUTEMAX"] = "e2DCoordinateBoundingAbsoluteMax";
            m_HashMap["E2DCOORDINATEBOUNDINGABSOLUTEMIN"] = "e2DCoordinateBoundingAbsoluteMin";
            m_HashMap["E2DCOORDINATEBOUNDINGLOCALMAX"] = "e2DCoordinateBoundingLocalMax";
            m_HashMap["E2DCOORDINATEBOUNDINGLOCALMIN"] = "e2DCoordinateBoundingLocalMin";

            // E2DWHISKERMODE95 ends in digits that the table treats as text. Its value
            // e2DWhiskerMode95 upper-cases back to the same key, and nothing parses or rounds the
            // 95.
            m_HashMap["E2DWHISKERMODEMINMAX"] = "e2DWhiskerModeMinMax";
            m_HashMap["E2DWHISKERMODEIQR"] = "e2DWhiskerModeIQR";
            m_HashMap["E2DWHISKERMODE95"] = "e2DWhiskerMode95";

            // Init writes only four 3D bounding modes, with no local maximum or minimum. A lookup
            // of E3DCOORDINATEBOUNDINGLOCALMAX therefore returns null.
            m_HashMap["E3DCOORDINATEBOUNDINGNEARESTVALUE"] = "e3DCoordinateBoundingNearestValue";
            m_HashMap["E3DCOORDINATEBOUNDINGINTERPOLATION"] = "e3DCoordinateBoundingInterpolation";
            m_HashMap["E3DCOORDINATEBOUNDINGABSOLUTEMAX"] = "e3DCoordinateBoundingAbsoluteMax";
            m_HashMap["E3DCOORDINATEBOUNDINGABSOLUTEMIN"] = "e3DCoordinateBoundingAbsoluteMin";

            // Triplet and matrix are the two 3D data structure names. E3DDATASTRUCTUREMATRIX
            // returns e3DDataStructureMatrix.
            m_HashMap["E3DDATASTRUCTURETRIPLET"] = "e3DDataStructureTriplet";
            m_HashMap["E3DDATASTRUCTUREMATRIX"] = "e3DDataStructureMatrix";

            // The characteristic names grow by suffix, as Differential, DifferentialAbsolute and
            // DifferentialRelative. Because matching is exact, each suffix is a separate key, and
            // the shorter one never stands in for a longer one.
            m_HashMap["E3DCHARACTERISTICSIMPLE"] = "e3DCharacteristicSimple";
            m_HashMap["E3DCHARACTERISTICDIFFERENTIAL"] = "e3DCharacteristicDifferential";
            m_HashMap["E3DCHARACTERISTICDIFFERENTIALABSOLUTE"] = "e3DCharacteristicDifferentialAbsolute";
            m_HashMap["E3DCHARACTERISTICDIFFERENTIALRELATIVE"] = "e3DCharacteristicDifferentialRelative";

            // Boundary-curve keys are whole words such as E3DBOUNDARYCURVEFULLLOADANDLOWERLIMIT.
            // The three L's in FULLLOAD come from joining Full and Load, and a key written with
            // only two of them would miss.
            m_HashMap["E3DBOUNDARYCURVECONVEXHULL"] = "e3DBoundaryCurveConvexHull";
            m_HashMap["E3DBOUNDARYCURVEFULLLOADCURVE"] = "e3DBoundaryCurveFullLoadCurve";
            m_HashMap["E3DBOUNDARYCURVEFROMCHANNELS"] = "e3DBoundaryCurveFromChannels";
            m_HashMap["E3DBOUNDARYCURVEFULLLOADANDLOWERLIMIT"] = "e3DBoundaryCurveFullLoadAndLowerLimit";

            // The redundancy names pick an aggregate such as minimum, mean, sum, first or last.
            // The map stores only their spellings, as E3DREDUNDANCYMEANVALUE to
            // e3DRedundancyMeanValue.
            m_HashMap["E3DREDUNDANCYMINIMUM"] = "e3DRedundancyMinimum";
            m_HashMap["E3DREDUNDANCYMAXIMUM"] = "e3DRedundancyMaximum";
            m_HashMap["E3DREDUNDANCYMEANVALUE"] = "e3DRedundancyMeanValue";
            m_HashMap["E3DREDUNDANCYSUM"] = "e3DRedundancySum";
            m_HashMap["E3DREDUNDANCYFIRSTVALUE"] = "e3DRedundancyFirstValue";
            m_HashMap["E3DREDUNDANCYLASTVALUE"] = "e3DRedundancyLastValue";

            // The triplet-structure names share the E3DCHARACTERISTIC prefix with the
            // characteristic names above, but the full keys differ.
            // E3DCHARACTERISTICTRIPLETSTRUCTUREFREE finds only
            // e3DCharacteristicTripletStructureFree.
            m_HashMap["E3DCHARACTERISTICTRIPLETSTRUCTUREFREE"] = "e3DCharacteristicTripletStructureFree";
            m_HashMap["E3DCHARACTERISTICTRIPLETSTRUCTUREPARTIALLOAD"] = "e3DCharacteristicTripletStructurePartialLoad";

            // The column-source names are channel, variable, expression and text.
            // E2DTABLECOLUMNEXPRESSION returns e2DTableColumnExpression.
            m_HashMap["E2DTABLECOLUMNCHANNEL"] = "e2DTableColumnChannel";
            m_HashMap["E2DTABLECOLUMNVARIABLE"] = "e2DTableColumnVariable";
            m_HashMap["E2DTABLECOLUMNEXPRESSION"] = "e2DTableColumnExpression";
            m_HashMap["E2DTABLECOLUMNTEXT"] = "e2DTableColumnText";

            // Charset values keep all-capital parts such as ANSI, OEM and GB2312.
            // eDefaultCharSetGB2312 maps from EDEFAULTCHARSETGB2312 with only its lowercase
            // letters changed, so the returned value brings back mixed case around those capitals.
            m_HashMap["EDEFAULTCHARSETANSI"] = "eDefaultCharSetANSI";
            m_HashMap["EDEFAULTCHARSETDEFAULT"] = "eDefaultCharSetDefault";
            m_HashMap["EDEFAULTCHARSETSYMBOL"] = "eDefaultCharSetSymbol";
            m_HashMap["EDEFAULTCHARSETMAC"] = "eDefaultCharSetMac";
            m_HashMap["EDEFAULTCHARSETSHIFTJIS"] = "eDefaultCharSetShiftJIS";
            m_HashMap["EDEFAULTCHARSETHANGEUL"] = "eDefaultCharSetHangeul";
            m_HashMap["EDEFAULTCHARSETJOHAB"] = "eDefaultCharSetJohab";
            m_HashMap["EDEFAULTCHARSETGB2312"] = "eDefaultCharSetGB2312";
            m_HashMap["EDEFAULTCHARSETCHINESEBIG5"] = "eDefaultCharSetChineseBig5";
            m_HashMap["EDEFAULTCHARSETGREEK"] = "eDefaultCharSetGreek";
            m_HashMap["EDEFAULTCHARSETTURKISH"] = "eDefaultCharSetTurkish";
            m_HashMap["EDEFAULTCHARSETVIETNAMESE"] = "eDefaultCharSetVietnamese";
            m_HashMap["EDEFAULTCHARSETHEBREW"] = "eDefaultCharSetHebrew";
            m_HashMap["EDEFAULTCHARSETARABIC"] = "eDefaultCharSetArabic";
            m_HashMap["EDEFAULTCHARSETBALTIC"] = "eDefaultCharSetBaltic";
            m_HashMap["EDEFAULTCHARSETRUSSIAN"] = "eDefaultCharSetRussian";
            m_HashMap["EDEFAULTCHARSETTHAI"] = "eDefaultCharSetThai";
            m_HashMap["EDEFAULTCHARSETEASTEUROPE"] = "eDefaultCharSetEastEurope";
            m_HashMap["EDEFAULTCHARSETOEM"] = "eDefaultCharSetOEM";

            // Only two differential display names are stored, Bars and Range. E2DDIFFERENTIALRANGE
            // returns e2DDifferentialRange.
            m_HashMap["E2DDIFFERENTIALBARS"] = "e2DDifferentialBars";
            m_HashMap["E2DDIFFERENTIALRANGE"] = "e2DDifferentialRange";

            // EANGLEDIRECTIONCLOCKWISE is not found by any prefix of
            // EANGLEDIRECTIONCOUNTERCLOCKWISE, or the other way round. Each name is found only by
            // its own full key.
            m_HashMap["EANGLEDIRECTIONCOUNTERCLOCKWISE"] = "eAngleDirectionCounterClockwise";
            m_HashMap["EANGLEDIRECTIONCLOCKWISE"] = "eAngleDirectionClockwise";

            // The polar scaling keys repeat the last words of the 3D and 2D scaling keys that
            // follow, but each prefix makes them distinct. EPOLARSCALINGLINEAR and
            // E3DSCALINGLINEAR are separate entries.
            m_HashMap["EPOLARSCALINGDATETIME"] = "ePolarScalingDateTime";
            m_HashMap["EPOLARSCALINGLINEAR"] = "ePolarScalingLinear";
            m_HashMap["EPOLARSCALINGLOGARITHMIC"] = "ePolarScalingLogarithmic";

            // Only three 3D scaling modes are stored: date-time, linear and logarithmic.
            // E3DSCALINGLOGARITHMIC returns e3DScalingLogarithmic.
            m_HashMap["E3DSCALINGDATETIME"] = "e3DScalingDateTime";
            m_HashMap["E3DSCALINGLINEAR"] = "e3DScalingLinear";
            m_HashMap["E3DSCALINGLOGARITHMIC"] = "e3DScalingLogarithmic";

            // The Y scaling list includes E2DYSCALINGPERCENTAGE, which the X list below does not.
            // A lookup of E2DXSCALINGPERCENTAGE therefore returns null.
            m_HashMap["E2DYSCALINGDATETIME"] = "e2DYScalingDateTime";
            m_HashMap["E2DYSCALINGLINEAR"] = "e2DYScalingLinear";
            m_HashMap["E2DYSCALINGLOGARITHMIC"] = "e2DYScalingLogarithmic";
            m_HashMap["E2DYSCALINGPROBABILITY"] = "e2DYScalingProbability";
            m_HashMap["E2DYSCALINGTHIRD"] = "e2DYScalingThird";
            m_HashMap["E2DYSCALINGOCTAVE"] = "e2DYScalingOctave";
            m_HashMap["E2DYSCALINGINVERTED"] = "e2DYScalingInverted";
            m_HashMap["E2DYSCALINGSQUAREROOT"] = "e2DYScalingSquareRoot";
            m_HashMap["E2DYSCALINGSQUARE"] = "e2DYScalingSquare";
            m_HashMap["E2DYSCALINGPERCENTAGE"] = "e2DYScalingPercentage";

            // The X scaling keys otherwise mirror the Y ones word for word after the E2DX prefix.
            // E2DXSCALINGSQUAREROOT returns e2DXScalingSquareRoot.
            m_HashMap["E2DXSCALINGDATETIME"] = "e2DXScalingDateTime";
            m_HashMap["E2DXSCALINGLINEAR"] = "e2DXScalingLinear";
            m_HashMap["E2DXSCALINGLOGARITHMIC"] = "e2DXScalingLogarithmic";
            m_HashMap["E2DXSCALINGPROBABILITY"] = "e2DXScalingProbability";
            m_HashMap["E2DXSCALINGTHIRD"] = "e2DXScalingThird";
            m_HashMap["E2DXSCALINGOCTAVE"] = "e2DXScalingOctave";
            m_HashMap["E2DXSCALINGINVERTED"] = "e2DXScalingInverted";
            m_HashMap["E2DXSCALINGSQUAREROOT"] = "e2DXScalingSquareRoot";
            m_HashMap["E2DXSCALINGSQUARE"] = "e2DXScalingSquare";

            // The representation names are Legacy, Absolute, Relative and RelativeWithOffset. The
            // last is its own key and is not reached by looking up
            // EDATETIMEREPRESENTATIONRELATIVE.
            m_HashMap["EDATETIMEREPRESENTATIONLEGACY"] = "eDateTimeRepresentationLegacy";
            m_HashMap["EDATETIMEREPRESENTATIONABSOLUTE"] = "eDateTimeRepresentationAbsolute";
            m_HashMap["EDATETIMEREPRESENTATIONRELATIVE"] = "eDateTimeRepresentationRelative";
            m_HashMap["EDATETIMEREPRESENTATIONRELATIVEWITHOFFSET"] = "eDateTimeRepresentationRelativeWithOffset";

            // Three label families share this block: line-end labels, generic end labels and plain
            // 2D labels. EENDLABELNONE, E2DLABELNONE and E2DLINEENDLABELNONE are three distinct
            // keys with three distinct values.
            m_HashMap["E2DLINEENDLABELNONE"] = "e2DLineEndLabelNone";
            m_HashMap["E2DLINEENDLABELCHANNELNAME"] = "e2DLineEndLabelChannelName";
            m_HashMap["E2DLINEENDLABELCHANNELCOMMENT"] = "e2DLineEndLabelChannelComment";
            m_HashMap["E2DLINEENDLABELCUSTOMTEXT"] = "e2DLineEndLabelCustomText";
            m_HashMap["E2DLINEENDLABELCHANNELGROUP"] = "e2DLineEndLabelChannelGroup";
            m_HashMap["EENDLABELNONE"] = "eEndLabelNone";
            m_HashMap["EENDLABELCOORDINATE"] = "eEndLabelCoordinate";
            m_HashMap["EENDLABELCUSTOMTEXT"] = "eEndLabelCustomText";
            m_HashMap["E2DLABELNONE"] = "e2DLabelNone";
            m_HashMap["E2DLABELVALUE"] = "e2DLabelValue";
            m_HashMap["E2DLABELCUSTOMTEXT"] = "e2DLabelCustomText";

            // The position names pick an end by X value or by index, and the constant end labels
            // pick the lowest or highest value. For example, E2DLINEENDLABELPOSITIONLARGESTINDEX
            // returns e2DLineEndLabelPositionLargestIndex.
            m_HashMap["E2DLINEENDLABELPOSITIONSMALLESTXVALUE"] = "e2DLineEndLabelPositionSmallestXValue";
            m_HashMap["E2DLINEENDLABELPOSITIONLARGESTXVALUE"] = "e2DLineEndLabelPositionLargestXValue";
            m_HashMap["E2DLINEENDLABELPOSITIONSMALLESTINDEX"] = "e2DLineEndLabelPositionSmallestIndex";
            m_HashMap["E2DLINEENDLABELPOSITIONLARGESTINDEX"] = "e2DLineEndLabelPositionLargestIndex";
            m_HashMap["E2DCONSTANTENDLABELATLOWESTVALUE"] = "e2DConstantEndLabelAtLowestValue";
            m_HashMap["E2DCONSTANTENDLABELATHIGHESTVALUE"] = "e2DConstantEndLabelAtHighestValue";

            // Pattern shapes and the pattern weights THIN, THICK and WIDE share the EFILLPATTERN
            // prefix. The map does not tell the two groups apart; it only returns the stored
            // spelling for whichever full key is asked for.
            m_HashMap["EFILLPATTERNNONE"] = "eFillPatternNone";
            m_HashMap["EFILLPATTERNRIGHTDIAGONAL"] = "eFillPatternRightDiagonal";
            m_HashMap["EFILLPATTERNLEFTDIAGONAL"] = "eFillPatternLeftDiagonal";
            m_HashMap["EFILLPATTERNCROSSDIAGONAL"] = "eFillPatternCrossDiagonal";
            m_HashMap["EFILLPATTERNHORIZONTAL"] = "eFillPatternHorizontal";
            m_HashMap["EFILLPATTERNVERTICAL"] = "eFillPatternVertical";
            m_HashMap["EFILLPATTERNGRID"] = "eFillPatternGrid";
            m_HashMap["EFILLPATTERNFILLED"] = "eFillPatternFilled";
            m_HashMap["EFILLPATTERNTYPETHIN"] = "eFillPatternTypeThin";
            m_HashMap["EFILLPATTERNTYPETHICK"] = "eFillPatternTypeThick";
            m_HashMap["EFILLPATTERNTYPEWIDE"] = "eFillPatternTypeWide";

            // The fill gradient can be axis-related or curve-related. EFILLGRADIENTCURVERELATED
            // returns eFillGradientCurveRelated.
            m_HashMap["EFILLGRADIENTAXISRELATED"] = "eFillGradientAxisRelated";
            m_HashMap["EFILLGRADIENTCURVERELATED"] = "eFillGradientCurveRelated";

            // The grid modes add direction words after GRID, so E2DAXISGRIDMODEGRID,
            // E2DAXISGRIDMODEGRIDVERTICAL and E2DAXISGRIDMODEGRIDHORIZONTAL are three separate
            // keys.
            m_HashMap["E2DAXISGRIDMODEAXIS"] = "e2DAxisGridModeAxis";
            m_HashMap["E2DAXISGRIDMODEFRAME"] = "e2DAxisGridModeFrame";
            m_HashMap["E2DAXISGRIDMODEGRID"] = "e2DAxisGridModeGrid";
            m_HashMap["E2DAXISGRIDMODEGRIDVERTICAL"] = "e2DAxisGridModeGridVertical";
            m_HashMap["E2DAXISGRIDMODEGRIDHORIZONTAL"] = "e2DAxisGridModeGridHorizontal";

            // The global palette scale names end in range or tick distance words.
            // EGLOBALCOLORPALETTESCALEINPUTVALUERANGE returns
            // eGlobalColorPaletteScaleInputValueRange.
            m_HashMap["EGLOBALCOLORPALETTESCALEAXISSCALINGRANGE"] = "eGlobalColorPaletteScaleAxisScalingRange";
            m_HashMap["EGLOBALCOLORPALETTESCALEDISTANCEOFAXISTICKS"] = "eGlobalColorPaletteScaleDistanceOfAxisTicks";
            m_HashMap["EGLOBALCOLORPALETTESCALEINPUTVALUERANGE"] = "eGlobalColorPaletteScaleInputValueRange";

            // This block mixes isoline display names, surface iso-value sources and isoline plane
            // types. E3DISOLINETYPEXZ returns e3DIsolineTypeXZ, and its capital plane letters come
            // back unchanged.
            m_HashMap["E3DISOLINENONE"] = "e3DIsolineNone";
            m_HashMap["E3DISOLINECORRESPONDINGTOISOVALUE"] = "e3DIsolineCorrespondingToIsoValue";
            m_HashMap["E3DISOLINEPROJECTEDTOCOORDINATEPLANE"] = "e3DIsolineProjectedToCoordinatePlane";
            m_HashMap["E3DISOLINECORRESPONDINGTOISOVALUEANDPROJECTED"] = "e3DIsolineCorrespondingToIsoValueAndProjected";
            m_HashMap["E3DSURFACEISOVALUECALCULATED"] = "e3DSurfaceIsoValueCalculated";
            m_HashMap["E3DSURFACEISOVALUEFROMCHANNEL"] = "e3DSurfaceIsoValueFromChannel";
            m_HashMap["E3DISOLINETYPEXY"] = "e3DIsolineTypeXY";
            m_HashMap["E3DISOLINETYPEXZ"] = "e3DIsolineTypeXZ";
            m_HashMap["E3DISOLINETYPEYZ"] = "e3DIsolineTypeYZ";

            // The characteristic iso-value sources are calculated, from a channel, or from an
            // iso-value table. The longest of them, E3DCHARACTERISTICISOVALUEFROMISOVALUETABLE, is
            // still a single exact key.
            m_HashMap["E3DCHARACTERISTICISOVALUECALCULATED"] = "e3DCharacteristicIsoValueCalculated";
            m_HashMap["E3DCHARACTERISTICISOVALUEFROMCHANNEL"] = "e3DCharacteristicIsoValueFromChannel";
            m_HashMap["E3DCHARACTERISTICISOVALUEFROMISOVALUETABLE"] = "e3DCharacteristicIsoValueFromIsoValueTable";

            // The isometry names list axis pairs and the full triple. E3DAXISISOMETRYXYZ and
            // E3DAXISISOMETRYXY are both stored and do not overlap in a Hashtable.
            m_HashMap["E3DAXISISOMETRYNONE"] = "e3DAxisIsometryNone";
            m_HashMap["E3DAXISISOMETRYXY"] = "e3DAxisIsometryXY";
            m_HashMap["E3DAXISISOMETRYXZ"] = "e3DAxisIsometryXZ";
            m_HashMap["E3DAXISISOMETRYYZ"] = "e3DAxisIsometryYZ";
            m_HashMap["E3DAXISISOMETRYXYZ"] = "e3DAxisIsometryXYZ";

            // EPOLARAXISNUMBERSEVERY090 keeps three digits, as EANGLE090 does above. A lookup
            // written with EVERY90 misses.
            m_HashMap["EPOLARAXISNUMBERSONLYBEGINNING"] = "ePolarAxisNumbersOnlyBeginning";
            m_HashMap["EPOLARAXISNUMBERSBEGINNINGANDEND"] = "ePolarAxisNumbersBeginningAndEnd";
            m_HashMap["EPOLARAXISNUMBERSEVERY090"] = "ePolarAxisNumbersEvery090";
            m_HashMap["EPOLARAXISNUMBERSEVERY180"] = "ePolarAxisNumbersEvery180";

            // The legend symbol is either a rectangle or a line. ELEGENDSYMBOLLINE returns
            // eLegendSymbolLine.
            m_HashMap["ELEGENDSYMBOLRECTANGLE"] = "eLegendSymbolRectangle";
            m_HashMap["ELEGENDSYMBOLLINE"] = "eLegendSymbolLine";

            // The legend corner names combine top or bottom with left or right.
            // ELEGENDRELATIVEPOSITIONTOPRIGHT returns eLegendRelativePositionTopRight.
            m_HashMap["ELEGENDRELATIVEPOSITIONBOTTOMLEFT"] = "eLegendRelativePositionBottomLeft";
            m_HashMap["ELEGENDRELATIVEPOSITIONTOPLEFT"] = "eLegendRelativePositionTopLeft";
            m_HashMap["ELEGENDRELATIVEPOSITIONTOPRIGHT"] = "eLegendRelativePositionTopRight";
            m_HashMap["ELEGENDRELATIVEPOSITIONBOTTOMRIGHT"] = "eLegendRelativePositionBottomRight";

            // The legend text names stack words, as in ELEGENDTEXTCHANNELGROUPCHANNELNAMEUNIT.
            // Such a key is found only whole; its shorter relatives ELEGENDTEXTCHANNELGROUP and
            // ELEGENDTEXTCHANNELNAME are separate entries.
            m_HashMap["ELEGENDTEXTCHANNELNAME"] = "eLegendTextChannelName";
            m_HashMap["ELEGENDTEXTCHANNELNAMEFILENAME"] = "eLegendTextChannelNameFileName";
            m_HashMap["ELEGENDTEXTCHANNELNAMEFILEPATH"] = "eLegendTextChannelNameFilePath";
            m_HashMap["ELEGENDTEXTCHANNELNAMEORIGINABBREVIATED"] = "eLegendTextChannelNameOriginAbbreviated";
            m_HashMap["ELEGENDTEXTCHANNELNAMEORIGIN"] = "eLegendTextChannelNameOrigin";
            m_HashMap["ELEGENDTEXTCOMMENT"] = "eLegendTextComment";
            m_HashMap["ELEGENDTEXTCUSTOMTEXT"] = "eLegendTextCustomText";
            m_HashMap["ELEGENDTEXTCURVERELATEDTEXT"] = "eLegendTextCurveRelatedText";
            m_HashMap["ELEGENDTEXTCHANNELGROUP"] = "eLegendTextChannelGroup";
            m_HashMap["ELEGENDTEXTCHANNELNAMEUNIT"] = "eLegendTextChannelNameUnit";
            m_HashMap["ELEGENDTEXTCHANNELGROUPCHANNELNAME"] = "eLegendTextChannelGroupChannelName";
            m_HashMap["ELEGENDTEXTCHANNELGROUPCHANNELNAMEUNIT"] = "eLegendTextChannelGroupChannelNameUnit";
            m_HashMap["ELEGENDTEXTPIECHARTCUSTOMTEXT"] = "eLegendTextPieChartCustomText";
            m_HashMap["ELEGENDTEXTPIECHARTSLICERELATEDTEXT"] = "eLegendTextPieChartSliceRelatedText";

            // The 3D label positions name a point or a coordinate plane. E3DLABELPOSITIONYZ
            // returns e3DLabelPositionYZ.
            m_HashMap["E3DLABELPOSITIONATPOINT"] = "e3DLabelPositionAtPoint";
            m_HashMap["E3DLABELPOSITIONYZ"] = "e3DLabelPositionYZ";
            m_HashMap["E3DLABELPOSITIONXZ"] = "e3DLabelPositionXZ";
            m_HashMap["E3DLABELPOSITIONXY"] = "e3DLabelPositionXY";

            // The 2D label positions are at the point, at a fixed X, or at a fixed Y.
            // E2DLABELPOSITIONFIXEDY returns e2DLabelPositionFixedY.
            m_HashMap["E2DLABELPOSITIONATPOINT"] = "e2DLabelPositionAtPoint";
            m_HashMap["E2DLABELPOSITIONFIXEDX"] = "e2DLabelPositionFixedX";
            m_HashMap["E2DLABELPOSITIONFIXEDY"] = "e2DLabelPositionFixedY";

            // The separator names spell out the character rather than containing it, so a lookup
            // uses ELABELSEPARATORCOMMA, never a key with a literal comma in it.
            m_HashMap["ELABELSEPARATORSPACE"] = "eLabelSeparatorSpace";
            m_HashMap["ELABELSEPARATORCOMMA"] = "eLabelSeparatorComma";
            m_HashMap["ELABELSEPARATORSEMICOLON"] = "eLabelSeparatorSemicolon";
            m_HashMap["ELABELSEPARATORDOT"] = "eLabelSeparatorDot";

            // The repetition names pick every Nth point, every N percent, or at most N points. The
            // N is part of the stored text, as in eMarkerRepetitionEveryNthPoint.
            m_HashMap["EMARKERREPETITIONEVERYNTHPOINT"] = "eMarkerRepetitionEveryNthPoint";
            m_HashMap["EMARKERREPETITIONEVERYNPERCENT"] = "eMarkerRepetitionEveryNPercent";
            m_HashMap["EMARKERREPETITIONMAXIMALNPOINTS"] = "eMarkerRepetitionMaximalNPoints";

            // EMARKERNONE and the shorter EMARKER stored near the end of Init are separate keys.
            // Looking up EMARKER returns eMarker and never any name from this block.
            m_HashMap["EMARKERNONE"] = "eMarkerNone";
            m_HashMap["EMARKERSQUARE"] = "eMarkerSquare";
            m_HashMap["EMARKERRHOMBUS"] = "eMarkerRhombus";
            m_HashMap["EMARKERTRIANGLE"] = "eMarkerTriangle";
            m_HashMap["EMARKERCROSS"] = "eMarkerCross";
            m_HashMap["EMARKERASTERISK"] = "eMarkerAsterisk";
            m_HashMap["EMARKERSHORTDASH"] = "eMarkerShortDash";
            m_HashMap["EMARKERLONGDASH"] = "eMarkerLongDash";
            m_HashMap["EMARKERPLUS"] = "eMarkerPlus";
            m_HashMap["EMARKERCIRCLE"] = "eMarkerCircle";

            // Underscores survive upper-casing, so eMarkerTriangle_Bottom is keyed as
            // EMARKERTRIANGLE_BOTTOM. A caller that strips underscores before the lookup would
            // miss these entries.
            m_HashMap["EMARKERTRIANGLE_BOTTOM"] = "eMarkerTriangle_Bottom";
            m_HashMap["EMARKERTRIANGLE_LEFT"] = "eMarkerTriangle_Left";
            m_HashMap["EMARKERTRIANGLE_RIGHT"] = "eMarkerTriangle_Right";
            m_HashMap["EMARKERSQUARE_TOP"] = "eMarkerSquare_Top";
            m_HashMap["EMARKERSQUARE_BOTTOM"] = "eMarkerSquare_Bottom";
            m_HashMap["EMARKERSQUARE_LEFT"] = "eMarkerSquare_Left";
            m_HashMap["EMARKERSQUARE_RIGHT"] = "eMarkerSquare_Right";
            m_HashMap["EMARKERRHOMB_TOP"] = "eMarkerRhomb_Top";
            m_HashMap["EMARKERRHOMB_BOTTOM"] = "eMarkerRhomb_Bottom";
            m_HashMap["EMARKERRHOMB_LEFT"] = "eMarkerRhomb_Left";
            m_HashMap["EMARKERRHOMB_RIGHT"] = "eMarkerRhomb_Right";
            // The numbered triangle markers keep both a digit and an underscore, as
            // EMARKERTRIANGLE1_LEFT. Each digit and side pairs into one exact key.
            m_HashMap["EMARKERTRIANGLE1_LEFT"] = "eMarkerTriangle1_Left";
            m_HashMap["EMARKERTRIANGLE1_RIGHT"] = "eMarkerTriangle1_Right";
            m_HashMap["EMARKERTRIANGLE2_LEFT"] = "eMarkerTriangle2_Left";
            m_HashMap["EMARKERTRIANGLE2_RIGHT"] = "eMarkerTriangle2_Right";
            m_HashMap["EMARKERTRIANGLE3_TOP"] = "eMarkerTriangle3_Top";
            m_HashMap["EMARKERTRIANGLE3_BOTTOM"] = "eMarkerTriangle3_Bottom";
            m_HashMap["EMARKERTRIANGLE4_TOP"] = "eMarkerTriangle4_Top";
            m_HashMap["EMARKERTRIANGLE4_BOTTOM"] = "eMarkerTriangle4_Bottom";

            // The anchor type ties the legend either to the page or to the axis system.
            // ELEGENDANCHORTYPESYSTEMRELATED returns eLegendAnchorTypeSystemRelated.
            m_HashMap["ELEGENDANCHORTYPEPAGERELATED"] = "eLegendAnchorTypePageRelated";
            m_HashMap["ELEGENDANCHORTYPESYSTEMRELATED"] = "eLegendAnchorTypeSystemRelated";

            // The legend move names are automatic, with the axis system, or independent.
            // ELEGENDMOVEWITHAXISSYSTEM returns eLegendMoveWithAxisSystem.
            m_HashMap["ELEGENDMOVEAUTOMATIC"] = "eLegendMoveAutomatic";
            m_HashMap["ELEGENDMOVEWITHAXISSYSTEM"] = "eLegendMoveWithAxisSystem";
            m_HashMap["ELEGENDMOVEINDEPENDENT"] = "eLegendMoveIndependent";

            // The offset-origin names point to the axis origin, begin or end.
            // E2DAXISOFFSETORIGINAXISBEGIN returns e2DAxisOffsetOriginAxisBegin.
            m_HashMap["E2DAXISOFFSETORIGINAXISORIGIN"] = "e2DAxisOffsetOriginAxisOrigin";
            m_HashMap["E2DAXISOFFSETORIGINAXISBEGIN"] = "e2DAxisOffsetOriginAxisBegin";
            m_HashMap["E2DAXISOFFSETORIGINAXISEND"] = "e2DAxisOffsetOriginAxisEnd";

            // The growth names give a direction, top-down or bottom-up.
            // ELEGENDGROWTHEXPANSIONBOTTOMUP returns eLegendGrowthExpansionBottomUp.
            m_HashMap["ELEGENDGROWTHEXPANSIONTOPDOWN"] = "eLegendGrowthExpansionTopDown";
            m_HashMap["ELEGENDGROWTHEXPANSIONBOTTOMUP"] = "eLegendGrowthExpansionBottomUp";

            // The orientation names are automatic, horizontal or vertical.
            // ELEGENDORIENTATIONVERTICAL returns eLegendOrientationVertical.
            m_HashMap["ELEGENDORIENTATIONAUTOMATIC"] = "eLegendOrientationAutomatic";
            m_HashMap["ELEGENDORIENTATIONHORIZONTAL"] = "eLegendOrientationHorizontal";
            m_HashMap["ELEGENDORIENTATIONVERTICAL"] = "eLegendOrientationVertical";

            // The 2D palette value types include the WithChn variants, whose value keeps the short
            // form Chn, as in e2DPaletteValueTypeWithChnInputInterval. The key is that value in
            // capitals.
            m_HashMap["E2DPALETTEVALUETYPEAXISSCALINGRANGE"] = "e2DPaletteValueTypeAxisScalingRange";
            m_HashMap["E2DPALETTEVALUETYPEDISTANCEOFAXISTICKS"] = "e2DPaletteValueTypeDistanceOfAxisTicks";
            m_HashMap["E2DPALETTEVALUETYPEINPUTINTERVAL"] = "e2DPaletteValueTypeInputInterval";
            m_HashMap["E2DPALETTEVALUETYPEINPUTVALUERANGE"] = "e2DPaletteValueTypeInputValueRange";
            m_HashMap["E2DPALETTEVALUETYPEWITHCHNMINMAXRANGE"] = "e2DPaletteValueTypeWithChnMinMaxRange";
            m_HashMap["E2DPALETTEVALUETYPEWITHCHNINPUTINTERVAL"] = "e2DPaletteValueTypeWithChnInputInterval";
            m_HashMap["E2DPALETTEVALUETYPEWITHCHNINPUTVALUERANGE"] = "e2DPaletteValueTypeWithChnInputValueRange";

            // Only two 3D palette value types are stored. E3DPALETTEVALUETYPEINPUTINTERVAL has no
            // entry and returns null.
            m_HashMap["E3DPALETTEVALUETYPEAXISSCALINGRANGE"] = "e3DPaletteValueTypeAxisScalingRange";
            m_HashMap["E3DPALETTEVALUETYPEWITHCHNMINMAXRANGE"] = "e3DPaletteValueTypeWithChnMinMaxRange";

            // Each XY plane type names the grid lines it draws. E3DPLANEXYTYPEXYGRID and
            // E3DPLANEXYTYPEXGRID are different keys.
            m_HashMap["E3DPLANEXYTYPENOPLANE"] = "e3DPlaneXYTypeNoPlane";
            m_HashMap["E3DPLANEXYTYPEBORDER"] = "e3DPlaneXYTypeBorder";
            m_HashMap["E3DPLANEXYTYPEXGRID"] = "e3DPlaneXYTypeXGrid";
            m_HashMap["E3DPLANEXYTYPEYGRID"] = "e3DPlaneXYTypeYGrid";
            m_HashMap["E3DPLANEXYTYPEXYGRID"] = "e3DPlaneXYTypeXYGrid";

            // The XZ plane types follow the same pattern with X and Z grids. E3DPLANEXZTYPEZGRID
            // returns e3DPlaneXZTypeZGrid.
            m_HashMap["E3DPLANEXZTYPENOPLANE"] = "e3DPlaneXZTypeNoPlane";
            m_HashMap["E3DPLANEXZTYPEBORDER"] = "e3DPlaneXZTypeBorder";
            m_HashMap["E3DPLANEXZTYPEXGRID"] = "e3DPlaneXZTypeXGrid";
            m_HashMap["E3DPLANEXZTYPEZGRID"] = "e3DPlaneXZTypeZGrid";
            m_HashMap["E3DPLANEXZTYPEXZGRID"] = "e3DPlaneXZTypeXZGrid";

            // The YZ plane types use Y and Z grids, so E3DPLANEYZTYPEXGRID is not stored and
            // returns null.
            m_HashMap["E3DPLANEYZTYPENOPLANE"] = "e3DPlaneYZTypeNoPlane";
            m_HashMap["E3DPLANEYZTYPEBORDER"] = "e3DPlaneYZTypeBorder";
            m_HashMap["E3DPLANEYZTYPEYGRID"] = "e3DPlaneYZTypeYGrid";
            m_HashMap["E3DPLANEYZTYPEZGRID"] = "e3DPlaneYZTypeZGrid";
            m_HashMap["E3DPLANEYZTYPEYZGRID"] = "e3DPlaneYZTypeYZGrid";

            // The header alignment names cover all four sides. ELEGENDHEADERALIGNMENTBOTTOM
            // returns eLegendHeaderAlignmentBottom.
            m_HashMap["ELEGENDHEADERALIGNMENTLEFT"] = "eLegendHeaderAlignmentLeft";
            m_HashMap["ELEGENDHEADERALIGNMENTRIGHT"] = "eLegendHeaderAlignmentRight";
            m_HashMap["ELEGENDHEADERALIGNMENTTOP"] = "eLegendHeaderAlignmentTop";
            m_HashMap["ELEGENDHEADERALIGNMENTBOTTOM"] = "eLegendHeaderAlignmentBottom";

            // The auto-scaling names state which of begin, end, span and tick are manual. For
            // example, EAXISAUTOSCALINGBEGINMANUALENDAUTOMATIC is one key, distinct from
            // EAXISAUTOSCALINGBEGINAUTOMATICENDMANUAL.
            m_HashMap["EAXISAUTOSCALINGMANUAL"] = "eAxisAutoScalingManual";
            m_HashMap["EAXISAUTOSCALINGCOMPLETEAUTOMATIC"] = "eAxisAutoScalingCompleteAutomatic";
            m_HashMap["EAXISAUTOSCALINGBEGINENDMANUAL"] = "eAxisAutoScalingBeginEndManual";
            m_HashMap["EAXISAUTOSCALINGSPANWIDTHTICKMANUAL"] = "eAxisAutoScalingSpanWidthTickManual";
            m_HashMap["EAXISAUTOSCALINGTICKMANUAL"] = "eAxisAutoScalingTickManual";
            m_HashMap["EAXISAUTOSCALINGBEGINTICKMANUAL"] = "eAxisAutoScalingBeginTickManual";
            m_HashMap["EAXISAUTOSCALINGCUSTOM"] = "eAxisAutoScalingCustom";
            m_HashMap["EAXISAUTOSCALINGBEGINMANUALENDAUTOMATIC"] = "eAxisAutoScalingBeginManualEndAutomatic";
            m_HashMap["EAXISAUTOSCALINGBEGINAUTOMATICENDMANUAL"] = "eAxisAutoScalingBeginAutomaticEndManual";

            // The scaled-output names extend EAXISAUTOSCALING with SCALEDOUTPUT.
            // EAXISAUTOSCALINGSCALEDOUTPUTCUSTOM and EAXISAUTOSCALINGCUSTOM are therefore two
            // entries.
            m_HashMap["EAXISAUTOSCALINGSCALEDOUTPUTMANUAL"] = "eAxisAutoScalingScaledOutputManual";
            m_HashMap["EAXISAUTOSCALINGSCALEDOUTPUTBEGINORIGINTICKAUTOMATIC"] = "eAxisAutoScalingScaledOutputBeginOriginTickAutomatic";
            m_HashMap["EAXISAUTOSCALINGSCALEDOUTPUTCOMPLETEAUTOMATIC"] = "eAxisAutoScalingScaledOutputCompleteAutomatic";
            m_HashMap["EAXISAUTOSCALINGSCALEDOUTPUTCUSTOM"] = "eAxisAutoScalingScaledOutputCustom";

            // The display-type names stored in this block are a separate family with the
            // EDISPLAYTYPE prefix. Being placed here has no effect on lookup.
            m_HashMap["EAXISSCALINGSIMPLEMANUAL"] = "eAxisScalingSimpleManual";
            m_HashMap["EAXISSCALINGSIMPLECOMPLETEAUTOMATIC"] = "eAxisScalingSimpleCompleteAutomatic";
            m_HashMap["EAXISSCALINGSIMPLECUSTOM"] = "eAxisScalingSimpleCustom";
            m_HashMap["EDISPLAYTYPEPOSITIVE"] = "eDisplayTypePositive";
            m_HashMap["EDISPLAYTYPEPOSITIVEANDNEGATIVE"] = "eDisplayTypePositiveAndNegative";

            // The plain axis scaling keys are shorter than the simple-scaling keys above.
            // EAXISSCALINGMANUAL and EAXISSCALINGSIMPLEMANUAL are separate entries.
            m_HashMap["EAXISSCALINGMANUAL"] = "eAxisScalingManual";
            m_HashMap["EAXISSCALINGCOMPLETEAUTOMATIC"] = "eAxisScalingCompleteAutomatic";

            // The color legend scale and value-mode names share the ECOLORLEGENDSCALE prefix.
            // ECOLORLEGENDSCALEVALUEMODECENTER returns eColorLegendScaleValueModeCenter.
            m_HashMap["ECOLORLEGENDSCALEINTERVAL"] = "eColorLegendScaleInterval";
            m_HashMap["ECOLORLEGENDSCALESINGLEVALUE"] = "eColorLegendScaleSingleValue";
            m_HashMap["ECOLORLEGENDSCALEVALUEMODEBOUNDARY"] = "eColorLegendScaleValueModeBoundary";
            m_HashMap["ECOLORLEGENDSCALEVALUEMODECENTER"] = "eColorLegendScaleValueModeCenter";

            // The two scaling modes are the range of values and the mode for scaled output.
            // E2DAXISSCALINGMODEFORSCALEDOUTPUT returns e2DAxisScalingModeForScaledOutput.
            m_HashMap["E2DAXISSCALINGMODERANGEOFVALUES"] = "e2DAxisScalingModeRangeOfValues";
            m_HashMap["E2DAXISSCALINGMODEFORSCALEDOUTPUT"] = "e2DAxisScalingModeForScaledOutput";

            // The grid synchronization names build on each other.
            // E2DGRIDSYNCHRONIZATIONGRIDANDHEIGHT is its own key and is not reached through
            // E2DGRIDSYNCHRONIZATIONGRID.
            m_HashMap["E2DGRIDSYNCHRONIZATIONNONE"] = "e2DGridSynchronizationNone";
            m_HashMap["E2DGRIDSYNCHRONIZATIONGRID"] = "e2DGridSynchronizationGrid";
            m_HashMap["E2DGRIDSYNCHRONIZATIONGRIDANDHEIGHT"] = "e2DGridSynchronizationGridAndHeight";

            // Legend size and outline bar type share this block but not a prefix.
            // ELEGENDSIZEELEMENTWISE returns eLegendSizeElementwise, with a lowercase w.
            m_HashMap["ELEGENDSIZEFIXED"] = "eLegendSizeFixed";
            m_HashMap["ELEGENDSIZEELEMENTWISE"] = "eLegendSizeElementwise";
            m_HashMap["E2DOUTLINEBARTYPESTAIRS"] = "e2DOutlineBarTypeStairs";
            m_HashMap["E2DOUTLINEBARTYPEBARS"] = "e2DOutlineBarTypeBars";

            // The surface type names add X or Y to Surface and Line. E3DSURFACETYPESURFACEX and
            // E3DSURFACETYPESURFACE are both stored.
            m_HashMap["E3DSURFACETYPESURFACE"] = "e3DSurfaceTypeSurface";
            m_HashMap["E3DSURFACETYPESURFACEX"] = "e3DSurfaceTypeSurfaceX";
            m_HashMap["E3DSURFACETYPESURFACEY"] = "e3DSurfaceTypeSurfaceY";
            m_HashMap["E3DSURFACETYPELINEX"] = "e3DSurfaceTypeLineX";
            m_HashMap["E3DSURFACETYPELINEY"] = "e3DSurfaceTypeLineY";

            // The waterfall direction is X or Y. E3DWATERFALLY returns e3DWaterfallY.
            m_HashMap["E3DWATERFALLX"] = "e3DWaterfallX";
            m_HashMap["E3DWATERFALLY"] = "e3DWaterfallY";

            // The evaluation-point names are manual, fully automatic, or with a manual number.
            // E3DEVALUATIONPOINTSNUMBERMANUAL returns e3DEvaluationPointsNumberManual.
            m_HashMap["E3DEVALUATIONPOINTSMANUAL"] = "e3DEvaluationPointsManual";
            m_HashMap["E3DEVALUATIONPOINTSCOMPLETEAUTOMATIC"] = "e3DEvaluationPointsCompleteAutomatic";
            m_HashMap["E3DEVALUATIONPOINTSNUMBERMANUAL"] = "e3DEvaluationPointsNumberManual";

            // The 3D label repetition names include surface and reference-line variants.
            // E3DLABELREPETITIONPERTWOREFLINES returns e3DLabelRepetitionPerTwoRefLines, with its
            // short form Ref kept.
            m_HashMap["E3DLABELREPETITIONNTHPOINT"] = "e3DLabelRepetitionNthPoint";
            m_HashMap["E3DLABELREPETITIONLENGTH"] = "e3DLabelRepetitionLength";
            m_HashMap["E3DLABELREPETITIONMAXNPOINTS"] = "e3DLabelRepetitionMaxNPoints";
            m_HashMap["E3DLABELREPETITIONEVERYPOINT"] = "e3DLabelRepetitionEveryPoint";
            m_HashMap["E3DLABELREPETITIONSURFACENTHPOINT"] = "e3DLabelRepetitionSurfaceNthPoint";
            m_HashMap["E3DLABELREPETITIONSURFACELENGTH"] = "e3DLabelRepetitionSurfaceLength";
            m_HashMap["E3DLABELREPETITIONPERONEREFLINE"] = "e3DLabelRepetitionPerOneRefLine";
            m_HashMap["E3DLABELREPETITIONPERTWOREFLINES"] = "e3DLabelRepetitionPerTwoRefLines";

            // The 2D label repetition keys reuse the last words of the 3D ones.
            // E2DLABELREPETITIONLENGTH and E3DLABELREPETITIONLENGTH are separate entries.
            m_HashMap["E2DLABELREPETITIONEVERYPOINT"] = "e2DLabelRepetitionEveryPoint";
            m_HashMap["E2DLABELREPETITIONNTHPOINT"] = "e2DLabelRepetitionNthPoint";
            m_HashMap["E2DLABELREPETITIONMAXNPOINTS"] = "e2DLabelRepetitionMaxNPoints";
            m_HashMap["E2DLABELREPETITIONLENGTH"] = "e2DLabelRepetitionLength";

            // There are three label repetition families: 3D, 2D and unprefixed.
            // ELABELREPETITIONNTHPOINT, E2DLABELREPETITIONNTHPOINT and E3DLABELREPETITIONNTHPOINT
            // each return their own spelling.
            m_HashMap["ELABELREPETITIONEVERYPOINT"] = "eLabelRepetitionEveryPoint";
            m_HashMap["ELABELREPETITIONNTHPOINT"] = "eLabelRepetitionNthPoint";
            m_HashMap["ELABELREPETITIONMAXNPOINTS"] = "eLabelRepetitionMaxNPoints";
            m_HashMap["ELABELREPETITIONLENGTH"] = "eLabelRepetitionLength";

            // The table orientation is horizontal or vertical. ETABLEORIENTATIONVERTICAL returns
            // eTableOrientationVertical.
            m_HashMap["ETABLEORIENTATIONHORIZONTAL"] = "eTableOrientationHorizontal";
            m_HashMap["ETABLEORIENTATIONVERTICAL"] = "eTableOrientationVertical";

            // The title names pair a statistic with visible or all values.
            // E2DTABLETITLECHNMEANVISIBLE and E2DTABLETITLECHNMEANALL are separate keys, and Chn
            // stays as written.
            m_HashMap["E2DTABLETITLEFREE"] = "e2DTableTitleFree";
            m_HashMap["E2DTABLETITLECHNNAME"] = "e2DTableTitleChnName";
            m_HashMap["E2DTABLETITLECHNUNIT"] = "e2DTableTitleChnUnit";
            m_HashMap["E2DTABLETITLECHNSUMVISIBLE"] = "e2DTableTitleChnSumVisible";
            m_HashMap["E2DTABLETITLECHNSUMALL"] = "e2DTableTitleChnSumAll";
            m_HashMap["E2DTABLETITLECHNMINVISIBLE"] = "e2DTableTitleChnMinVisible";
            m_HashMap["E2DTABLETITLECHNMINALL"] = "e2DTableTitleChnMinAll";
            m_HashMap["E2DTABLETITLECHNMAXVISIBLE"] = "e2DTableTitleChnMaxVisible";
            m_HashMap["E2DTABLETITLECHNMAXALL"] = "e2DTableTitleChnMaxAll";
            m_HashMap["E2DTABLETITLECHNMEANVISIBLE"] = "e2DTableTitleChnMeanVisible";
            m_HashMap["E2DTABLETITLECHNMEANALL"] = "e2DTableTitleChnMeanAll";

            // The 2D, 3D and unprefixed table alignments are mixed in this block. Only the
            // unprefixed family has a decimal-point entry, so E2DTABLEALIGNMENTDECIMALPOINT
            // returns null.
            m_HashMap["E2DTABLEALIGNMENTCENTRIC"] = "e2DTableAlignmentCentric";
            m_HashMap["E2DTABLEALIGNMENTLEFT"] = "e2DTableAlignmentLeft";
            m_HashMap["E2DTABLEALIGNMENTRIGHT"] = "e2DTableAlignmentRight";
            m_HashMap["ETABLEALIGNMENTDECIMALPOINT"] = "eTableAlignmentDecimalPoint";
            m_HashMap["E3DTABLEALIGNMENTCENTRIC"] = "e3DTableAlignmentCentric";
            m_HashMap["E3DTABLEALIGNMENTLEFT"] = "e3DTableAlignmentLeft";
            m_HashMap["E3DTABLEALIGNMENTRIGHT"] = "e3DTableAlignmentRight";
            m_HashMap["ETABLEALIGNMENTCENTRIC"] = "eTableAlignmentCentric";
            m_HashMap["ETABLEALIGNMENTLEFT"] = "eTableAlignmentLeft";
            m_HashMap["ETABLEALIGNMENTRIGHT"] = "eTableAlignmentRight";

            // ETABLESORTNOORDER and ETABLENOSORT are unrelated keys despite their similar meaning.
            // Each returns only its own value.
            m_HashMap["ETABLESORTORDERUP"] = "eTableSortOrderUp";
            m_HashMap["ETABLESORTORDERDOWN"] = "eTableSortOrderDown";
            m_HashMap["ETABLESORTNOORDER"] = "eTableSortNoOrder";
            m_HashMap["ETABLENOSORT"] = "eTableNoSort";

            // The frame style is inwards or centric. EFRAMESTYLECENTRIC returns
            // eFrameStyleCentric.
            m_HashMap["EFRAMESTYLEINWARDS"] = "eFrameStyleInwards";
            m_HashMap["EFRAMESTYLECENTRIC"] = "eFrameStyleCentric";

            // The legend text alignment names cover automatic and the four sides.
            // ELEGENDTEXTALIGNMENTLEFT returns eLegendTextAlignmentLeft.
            m_HashMap["ELEGENDTEXTALIGNMENTAUTOMATIC"] = "eLegendTextAlignmentAutomatic";
            m_HashMap["ELEGENDTEXTALIGNMENTTOP"] = "eLegendTextAlignmentTop";
            m_HashMap["ELEGENDTEXTALIGNMENTBOTTOM"] = "eLegendTextAlignmentBottom";
            m_HashMap["ELEGENDTEXTALIGNMENTLEFT"] = "eLegendTextAlignmentLeft";
            m_HashMap["ELEGENDTEXTALIGNMENTRIGHT"] = "eLegendTextAlignmentRight";

            // Tick spacing is either set by distance or read from a channel.
            // EAXISTICKSPACINGREADFROMCHANNEL returns eAxisTickSpacingReadFromChannel.
            m_HashMap["EAXISTICKSPACINGDEFINEDBYDISTANCE"] = "eAxisTickSpacingDefinedByDistance";
            m_HashMap["EAXISTICKSPACINGREADFROMCHANNEL"] = "eAxisTickSpacingReadFromChannel";

            // The X tick names use top and bottom, while the Y tick names below use left and
            // right. E2DAXISXTICKLEFT is not stored and returns null.
            m_HashMap["E2DAXISXTICKBOTTOM"] = "e2DAxisXTickBottom";
            m_HashMap["E2DAXISXTICKTOP"] = "e2DAxisXTickTop";
            m_HashMap["E2DAXISXTICKBOTHSIDES"] = "e2DAxisXTickBothSides";
            m_HashMap["E2DAXISXTICKNONE"] = "e2DAxisXTickNone";
            m_HashMap["E2DAXISXTICKOUTSIDE"] = "e2DAxisXTickOutside";
            m_HashMap["E2DAXISXTICKINSIDE"] = "e2DAxisXTickInside";

            // The Y ticks share BOTHSIDES, NONE, OUTSIDE and INSIDE with the X ticks.
            // E2DAXISYTICKINSIDE returns e2DAxisYTickInside.
            m_HashMap["E2DAXISYTICKLEFT"] = "e2DAxisYTickLeft";
            m_HashMap["E2DAXISYTICKRIGHT"] = "e2DAxisYTickRight";
            m_HashMap["E2DAXISYTICKBOTHSIDES"] = "e2DAxisYTickBothSides";
            m_HashMap["E2DAXISYTICKNONE"] = "e2DAxisYTickNone";
            m_HashMap["E2DAXISYTICKOUTSIDE"] = "e2DAxisYTickOutside";
            m_HashMap["E2DAXISYTICKINSIDE"] = "e2DAxisYTickInside";

            // The spider axis tick names are none, both sides, left and right.
            // ESPIDERAXISTICKRIGHT returns eSpiderAxisTickRight.
            m_HashMap["ESPIDERAXISTICKNONE"] = "eSpiderAxisTickNone";
            m_HashMap["ESPIDERAXISTICKBOTHSIDES"] = "eSpiderAxisTickBothSides";
            m_HashMap["ESPIDERAXISTICKLEFT"] = "eSpiderAxisTickLeft";
            m_HashMap["ESPIDERAXISTICKRIGHT"] = "eSpiderAxisTickRight";

            // The XY tick names give a Z direction with Neg or Pos. E3DAXISXYTICKINNEGZDIRECTION
            // returns e3DAxisXYTickInNegZDirection.
            m_HashMap["E3DAXISXYTICKINNEGZDIRECTION"] = "e3DAxisXYTickInNegZDirection";
            m_HashMap["E3DAXISXYTICKINPOSZDIRECTION"] = "e3DAxisXYTickInPosZDirection";
            m_HashMap["E3DAXISXYTICKBOTHSIDES"] = "e3DAxisXYTickBothSides";

            // The Z axis ticks use right, left or both sides. E3DAXISZTICKBOTHSIDES returns
            // e3DAxisZTickBothSides.
            m_HashMap["E3DAXISZTICKRIGHT"] = "e3DAxisZTickRight";
            m_HashMap["E3DAXISZTICKLEFT"] = "e3DAxisZTickLeft";
            m_HashMap["E3DAXISZTICKBOTHSIDES"] = "e3DAxisZTickBothSides";

            // The 6D vector plane types are none or one axis letter. E3DVECTORPLANE6DTYPEZ returns
            // e3DVectorPlane6DTypeZ, with its digit and capitals unchanged.
            m_HashMap["E3DVECTORPLANE6DTYPENONE"] = "e3DVectorPlane6DTypeNone";
            m_HashMap["E3DVECTORPLANE6DTYPEX"] = "e3DVectorPlane6DTypeX";
            m_HashMap["E3DVECTORPLANE6DTYPEY"] = "e3DVectorPlane6DTypeY";
            m_HashMap["E3DVECTORPLANE6DTYPEZ"] = "e3DVectorPlane6DTypeZ";

            // The component source is either the user's selection or the same as the axis origin.
            // E3DVECTORCOMPONENTSAMEASAXISORIGIN returns e3DVectorComponentSameAsAxisOrigin.
            m_HashMap["E3DVECTORCOMPONENTUSERSELECTION"] = "e3DVectorComponentUserSelection";
            m_HashMap["E3DVECTORCOMPONENTSAMEASAXISORIGIN"] = "e3DVectorComponentSameAsAxisOrigin";

            // The end-coordinate names are cartesian relative, cartesian absolute, or relative
            // sphere coordinates. Each is one whole key.
            m_HashMap["E3DVECTORENDCOORDINATECARTESIANRELATIVE"] = "e3DVectorEndCoordinateCartesianRelative";
            m_HashMap["E3DVECTORENDCOORDINATECARTESIANABSOLUTE"] = "e3DVectorEndCoordinateCartesianAbsolute";
            m_HashMap["E3DVECTORENDCOORDINATERELATIVESPHERECOORDINATES"] = "e3DVectorEndCoordinateRelativeSphereCoordinates";

            // The vector head names place the point at the beginning, at the end, or nowhere.
            // E3DVECTORHEADVECTOREND returns e3DVectorHeadVectorEnd.
            m_HashMap["E3DVECTORHEADNOPOINT"] = "e3DVectorHeadNoPoint";
            m_HashMap["E3DVECTORHEADVECTORBEGINNING"] = "e3DVectorHeadVectorBeginning";
            m_HashMap["E3DVECTORHEADVECTOREND"] = "e3DVectorHeadVectorEnd";

            // The 4D plane types name axis pairs, while the 6D types above name single axes.
            // E3DVECTORPLANE4DTYPEXY and E3DVECTORPLANE6DTYPEX do not overlap.
            m_HashMap["E3DVECTORPLANE4DTYPEXY"] = "e3DVectorPlane4DTypeXY";
            m_HashMap["E3DVECTORPLANE4DTYPEXZ"] = "e3DVectorPlane4DTypeXZ";
            m_HashMap["E3DVECTORPLANE4DTYPEYZ"] = "e3DVectorPlane4DTypeYZ";

            // The vector scaling is isometric, maximum or manual. E3DVECTORSCALINGMANUAL returns
            // e3DVectorScalingManual.
            m_HashMap["E3DVECTORSCALINGISOMETRIC"] = "e3DVectorScalingIsometric";
            m_HashMap["E3DVECTORSCALINGMAXIMUM"] = "e3DVectorScalingMaximum";
            m_HashMap["E3DVECTORSCALINGMANUAL"] = "e3DVectorScalingManual";

            // E3DVECTORTYPE4D and E3DVECTORTYPE6D differ only in their digit. A key written with
            // any other digit misses.
            m_HashMap["E3DVECTORTYPE4D"] = "e3DVectorType4D";
            m_HashMap["E3DVECTORTYPE6D"] = "e3DVectorType6D";

            // The page orientation is landscape or portrait. EPAGEORIENTATIONPORTRAIT returns
            // ePageOrientationPortrait.
            m_HashMap["EPAGEORIENTATIONLANDSCAPE"] = "ePageOrientationLandscape";
            m_HashMap["EPAGEORIENTATIONPORTRAIT"] = "ePageOrientationPortrait";

            // The numbered dash styles are separate keys, as ELINETYPEDASHED1 and
            // ELINETYPEDASHED2. The digit is compared as text like every other character.
            m_HashMap["ELINETYPENONE"] = "eLineTypeNone";
            m_HashMap["ELINETYPESOLID"] = "eLineTypeSolid";
            m_HashMap["ELINETYPEDASHDOT"] = "eLineTypeDashDot";
            m_HashMap["ELINETYPEDASHED1"] = "eLineTypeDashed1";
            m_HashMap["ELINETYPEDASHED2"] = "eLineTypeDashed2";
            m_HashMap["ELINETYPEDOTTED"] = "eLineTypeDotted";

            // The grid line types repeat the line types and add the dots-per-tick forms.
            // E2DGRIDLINETYPEDOTTED and ELINETYPEDOTTED are distinct entries.
            m_HashMap["E2DGRIDLINETYPENONE"] = "e2DGridLineTypeNone";
            m_HashMap["E2DGRIDLINETYPESOLID"] = "e2DGridLineTypeSolid";
            m_HashMap["E2DGRIDLINETYPEDASHDOT"] = "e2DGridLineTypeDashDot";
            m_HashMap["E2DGRIDLINETYPEDASHED1"] = "e2DGridLineTypeDashed1";
            m_HashMap["E2DGRIDLINETYPEDASHED2"] = "e2DGridLineTypeDashed2";
            m_HashMap["E2DGRIDLINETYPEDOTTED"] = "e2DGridLineTypeDotted";
            m_HashMap["E2DGRIDLINETYPEDOTSPERTICK"] = "e2DGridLineTypeDotsPerTick";
            m_HashMap["E2DGRIDLINETYPEDOTSPERTICKANDDASH"] = "e2DGridLineTypeDotsPerTickAndDash";

            // The point-relative positions add CENTERCLIP and QUADRANTRELATED to the nine compass
            // positions. ERELATIVEPOSITIONPOINTCENTERCLIP returns
            // eRelativePositionPointCenterClip.
            m_HashMap["ERELATIVEPOSITIONPOINTRIGHTTOP"] = "eRelativePositionPointRightTop";
            m_HashMap["ERELATIVEPOSITIONPOINTCENTER"] = "eRelativePositionPointCenter";
            m_HashMap["ERELATIVEPOSITIONPOINTRIGHT"] = "eRelativePositionPointRight";
            m_HashMap["ERELATIVEPOSITIONPOINTRIGHTBOTTOM"] = "eRelativePositionPointRightBottom";
            m_HashMap["ERELATIVEPOSITIONPOINTTOP"] = "eRelativePositionPointTop";
            m_HashMap["ERELATIVEPOSITIONPOINTBOTTOM"] = "eRelativePositionPointBottom";
            m_HashMap["ERELATIVEPOSITIONPOINTLEFTTOP"] = "eRelativePositionPointLeftTop";
            m_HashMap["ERELATIVEPOSITIONPOINTLEFT"] = "eRelativePositionPointLeft";
            m_HashMap["ERELATIVEPOSITIONPOINTLEFTBOTTOM"] = "eRelativePositionPointLeftBottom";
            m_HashMap["ERELATIVEPOSITIONPOINTCENTERCLIP"] = "eRelativePositionPointCenterClip";
            m_HashMap["ERELATIVEPOSITIONPOINTQUADRANTRELATED"] = "eRelativePositionPointQuadrantRelated";

            // The plain relative positions drop the POINT word. ERELATIVEPOSITIONCENTER and
            // ERELATIVEPOSITIONPOINTCENTER are two keys.
            m_HashMap["ERELATIVEPOSITIONRIGHTTOP"] = "eRelativePositionRightTop";
            m_HashMap["ERELATIVEPOSITIONCENTER"] = "eRelativePositionCenter";
            m_HashMap["ERELATIVEPOSITIONRIGHT"] = "eRelativePositionRight";
            m_HashMap["ERELATIVEPOSITIONRIGHTBOTTOM"] = "eRelativePositionRightBottom";
            m_HashMap["ERELATIVEPOSITIONTOP"] = "eRelativePositionTop";
            m_HashMap["ERELATIVEPOSITIONBOTTOM"] = "eRelativePositionBottom";
            m_HashMap["ERELATIVEPOSITIONLEFTTOP"] = "eRelativePositionLeftTop";
            m_HashMap["ERELATIVEPOSITIONLEFT"] = "eRelativePositionLeft";
            m_HashMap["ERELATIVEPOSITIONLEFTBOTTOM"] = "eRelativePositionLeftBottom";

            // The numeric-label positions add an automatic entry that the plain list lacks, so
            // ERELATIVEPOSITIONAUTOMATIC returns null.
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELRIGHTTOP"] = "eRelativePositionNumericLabelRightTop";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELCENTER"] = "eRelativePositionNumericLabelCenter";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELRIGHT"] = "eRelativePositionNumericLabelRight";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELRIGHTBOTTOM"] = "eRelativePositionNumericLabelRightBottom";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELTOP"] = "eRelativePositionNumericLabelTop";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELBOTTOM"] = "eRelativePositionNumericLabelBottom";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELLEFTTOP"] = "eRelativePositionNumericLabelLeftTop";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELLEFT"] = "eRelativePositionNumericLabelLeft";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELLEFTBOTTOM"] = "eRelativePositionNumericLabelLeftBottom";
            m_HashMap["ERELATIVEPOSITIONNUMERICLABELAUTOMATIC"] = "eRelativePositionNumericLabelAutomatic";

            // The axis label positions are manual, centric, right or left.
            // EAXISLABELRELATIVEPOSITIONCENTRIC returns eAxisLabelRelativePositionCentric.
            m_HashMap["EAXISLABELRELATIVEPOSITIONMANUAL"] = "eAxisLabelRelativePositionManual";
            m_HashMap["EAXISLABELRELATIVEPOSITIONCENTRIC"] = "eAxisLabelRelativePositionCentric";
            m_HashMap["EAXISLABELRELATIVEPOSITIONRIGHT"] = "eAxisLabelRelativePositionRight";
            m_HashMap["EAXISLABELRELATIVEPOSITIONLEFT"] = "eAxisLabelRelativePositionLeft";

            // The arrow head names include StandardArrow and NormArrow. EARROWHEADNORMARROW
            // returns eArrowHeadNormArrow.
            m_HashMap["EARROWHEADNONE"] = "eArrowHeadNone";
            m_HashMap["EARROWHEADSTANDARDARROW"] = "eArrowHeadStandardArrow";
            m_HashMap["EARROWHEADNORMARROW"] = "eArrowHeadNormArrow";
            m_HashMap["EARROWHEADPOINT"] = "eArrowHeadPoint";

            // The short comment alignments here are separate from the horizontal and vertical
            // forms further down. ECOMMENTTEXTALIGNMENTLEFT is not
            // ECOMMENTTEXTALIGNMENTHORIZONTALLEFT.
            m_HashMap["ECOMMENTTEXTALIGNMENTLEFT"] = "eCommentTextAlignmentLeft";
            m_HashMap["ECOMMENTTEXTALIGNMENTCENTRIC"] = "eCommentTextAlignmentCentric";
            m_HashMap["ECOMMENTTEXTALIGNMENTRIGHT"] = "eCommentTextAlignmentRight";

            // The axis label text alignment is left, centric or right.
            // EAXISLABELTEXTALIGNMENTRIGHT returns eAxisLabelTextAlignmentRight.
            m_HashMap["EAXISLABELTEXTALIGNMENTLEFT"] = "eAxisLabelTextAlignmentLeft";
            m_HashMap["EAXISLABELTEXTALIGNMENTCENTRIC"] = "eAxisLabelTextAlignmentCentric";
            m_HashMap["EAXISLABELTEXTALIGNMENTRIGHT"] = "eAxisLabelTextAlignmentRight";

            // The horizontal and vertical comment alignments carry the axis word in the key.
            // ECOMMENTTEXTALIGNMENTVERTICALCENTRIC returns eCommentTextAlignmentVerticalCentric.
            m_HashMap["ECOMMENTTEXTALIGNMENTHORIZONTALLEFT"] = "eCommentTextAlignmentHorizontalLeft";
            m_HashMap["ECOMMENTTEXTALIGNMENTHORIZONTALCENTRIC"] = "eCommentTextAlignmentHorizontalCentric";
            m_HashMap["ECOMMENTTEXTALIGNMENTHORIZONTALRIGHT"] = "eCommentTextAlignmentHorizontalRight";
            m_HashMap["ECOMMENTTEXTALIGNMENTVERTICALTOP"] = "eCommentTextAlignmentVerticalTop";
            m_HashMap["ECOMMENTTEXTALIGNMENTVERTICALCENTRIC"] = "eCommentTextAlignmentVerticalCentric";
            m_HashMap["ECOMMENTTEXTALIGNMENTVERTICALBOTTOM"] = "eCommentTextAlignmentVerticalBottom";

            // The gradient directions and gradient modes share the ECOLORGRADIENT prefix.
            // ECOLORGRADIENTMODESECTORS is a mode, and ECOLORGRADIENTVERTICAL is a direction.
            m_HashMap["ECOLORGRADIENTHORIZONTAL"] = "eColorGradientHorizontal";
            m_HashMap["ECOLORGRADIENTVERTICAL"] = "eColorGradientVertical";
            m_HashMap["ECOLORGRADIENTDIAGONALLEFT"] = "eColorGradientDiagonalLeft";
            m_HashMap["ECOLORGRADIENTDIAGONALRIGHT"] = "eColorGradientDiagonalRight";
            m_HashMap["ECOLORGRADIENTMODEFROMBOTTOM"] = "eColorGradientModeFromBottom";
            m_HashMap["ECOLORGRADIENTMODEFROMTOP"] = "eColorGradientModeFromTop";
            m_HashMap["ECOLORGRADIENTMODEFROMINSIDE"] = "eColorGradientModeFromInside";
            m_HashMap["ECOLORGRADIENTMODEFROMOUTSIDE"] = "eColorGradientModeFromOutside";
            m_HashMap["ECOLORGRADIENTMODESECTORS"] = "eColorGradientModeSectors";

            // The shadow directions pair a side with a vertical edge. ESHADOWDIRECTIONLEFTTOP
            // returns eShadowDirectionLeftTop.
            m_HashMap["ESHADOWDIRECTIONNONE"] = "eShadowDirectionNone";
            m_HashMap["ESHADOWDIRECTIONRIGHTBOTTOM"] = "eShadowDirectionRightBottom";
            m_HashMap["ESHADOWDIRECTIONRIGHTTOP"] = "eShadowDirectionRightTop";
            m_HashMap["ESHADOWDIRECTIONLEFTBOTTOM"] = "eShadowDirectionLeftBottom";
            m_HashMap["ESHADOWDIRECTIONLEFTTOP"] = "eShadowDirectionLeftTop";

            // The segment orientation is X or Y. E2DSEGMENTORIENTATIONY returns
            // e2DSegmentOrientationY.
            m_HashMap["E2DSEGMENTORIENTATIONX"] = "e2DSegmentOrientationX";
            m_HashMap["E2DSEGMENTORIENTATIONY"] = "e2DSegmentOrientationY";

            // The default font type is own, system or windows. EDEFAULTFONTTYPESYSTEM returns
            // eDefaultFontTypeSystem.
            m_HashMap["EDEFAULTFONTTYPEOWN"] = "eDefaultFontTypeOwn";
            m_HashMap["EDEFAULTFONTTYPESYSTEM"] = "eDefaultFontTypeSystem";
            m_HashMap["EDEFAULTFONTTYPEWINDOWS"] = "eDefaultFontTypeWindows";

            // reportObject.common.enum.eReportObjectType
            m_HashMap["EREPORTOBJECT2DAXISSYSTEM"] = "eReportObject2DAxisSystem";
            // The report object type keys keep inner capitals, such as RTF in
            // eReportObjectRTFText. The key EREPORTOBJECTRTFTEXT is exactly that value in
            // capitals.
            m_HashMap["EREPORTOBJECT2DTABLE"] = "eReportObject2DTable";
            m_HashMap["EREPORTOBJECTPOLARSYSTEM"] = "eReportObjectPolarSystem";
            m_HashMap["EREPORTOBJECT3DAXISSYSTEM"] = "eReportObject3DAxisSystem";
            m_HashMap["EREPORTOBJECT3DTABLE"] = "eReportObject3DTable";
            m_HashMap["EREPORTOBJECTTEXT"] = "eReportObjectText";
            m_HashMap["EREPORTOBJECTFRAME"] = "eReportObjectFrame";
            m_HashMap["EREPORTOBJECTIMAGE"] = "eReportObjectImage";
            m_HashMap["EREPORTOBJECTRTFTEXT"] = "eReportObjectRTFText";
            m_HashMap["EREPORTOBJECTARROW"] = "eReportObjectArrow";
            m_HashMap["EREPORTOBJECTCOMMENT"] = "eReportObjectComment";
            m_HashMap["EREPORTOBJECTCIRCLE"] = "eReportObjectCircle";
            m_HashMap["EREPORTOBJECTFORMULADISPLAY"] = "eReportObjectFormulaDisplay";
            m_HashMap["EREPORTOBJECTSPIDER"] = "eReportObjectSpider";
            m_HashMap["EREPORTOBJECTPIECHART"] = "eReportObjectPieChart";

            // reportObject.common.enum.ePolarElementType
            m_HashMap["EPOLARELEMENTMAIN"] = "ePolarElementMain";
            // The polar element names add RADIALAXIS and SECTOR words.
            // EPOLARELEMENTRADIALAXISNUMBERS and EPOLARELEMENTRADIALAXIS are separate entries.
            m_HashMap["EPOLARELEMENTRADIALAXIS"] = "ePolarElementRadialAxis";
            m_HashMap["EPOLARELEMENTRADIALAXISNUMBERS"] = "ePolarElementRadialAxisNumbers";
            m_HashMap["EPOLARELEMENTSECTORNUMBERS"] = "ePolarElementSectorNumbers";
            m_HashMap["EPOLARELEMENTRADIALAXISLABEL"] = "ePolarElementRadialAxisLabel";
            m_HashMap["EPOLARELEMENTCURVE"] = "ePolarElementCurve";
            m_HashMap["EPOLARELEMENTCURVELEGEND"] = "ePolarElementCurveLegend";

            // reportObject.common.enum.e2DElementType
            m_HashMap["E2DELEMENTMAIN"] = "e2DElementMain";
            // The 2D element names include numbered second forms, as E2DELEMENTCURVEENDLABEL2.
            // That key differs from E2DELEMENTCURVEENDLABEL by its last character only.
            m_HashMap["E2DELEMENTXAXIS"] = "e2DElementXAxis";
            m_HashMap["E2DELEMENTYAXIS"] = "e2DElementYAxis";
            m_HashMap["E2DELEMENTXAXISNUMBERS"] = "e2DElementXAxisNumbers";
            m_HashMap["E2DELEMENTYAXISNUMBERS"] = "e2DElementYAxisNumbers";
            m_HashMap["E2DELEMENTXAXISLABEL"] = "e2DElementXAxisLabel";
            m_HashMap["E2DELEMENTYAXISLABEL"] = "e2DElementYAxisLabel";
            m_HashMap["E2DELEMENTCURVE"] = "e2DElementCurve";
            m_HashMap["E2DELEMENTCURVELEGEND"] = "e2DElementCurveLegend";
            m_HashMap["E2DELEMENTCOLORLEGEND"] = "e2DElementColorLegend";
            m_HashMap["E2DELEMENTCURVEENDLABEL"] = "e2DElementCurveEndLabel";
            m_HashMap["E2DELEMENTCURVEENDLABEL2"] = "e2DElementCurveEndLabel2";
            m_HashMap["E2DELEMENTCURVECOORDINATE"] = "e2DElementCurveCoordinate";
            m_HashMap["E2DELEMENTCURVECOORDINATE2"] = "e2DElementCurveCoordinate2";
            m_HashMap["E2DELEMENTCURVECOMMENT"] = "e2DElementCurveComment";
            m_HashMap["E2DELEMENTXLINE1"] = "e2DElementXLine1";
            m_HashMap["E2DELEMENTXLINE2"] = "e2DElementXLine2";
            m_HashMap["E2DELEMENTXLINEAREA"] = "e2DElementXLineArea";
            m_HashMap["E2DELEMENTYLINE1"] = "e2DElementYLine1";
            m_HashMap["E2DELEMENTYLINE2"] = "e2DElementYLine2";
            m_HashMap["E2DELEMENTYLINEAREA"] = "e2DElementYLineArea";
            m_HashMap["E2DELEMENTXYLINEAREA"] = "e2DElementXYLineArea";

            // reportObject.common.enum.e3DElementType
            m_HashMap["E3DELEMENTMAIN"] = "e3DElementMain";
            // The 3D element names add a Z axis and the three coordinate planes. E3DELEMENTXZPLANE
            // returns e3DElementXZPlane.
            m_HashMap["E3DELEMENTXAXIS"] = "e3DElementXAxis";
            m_HashMap["E3DELEMENTYAXIS"] = "e3DElementYAxis";
            m_HashMap["E3DELEMENTZAXIS"] = "e3DElementZAxis";
            m_HashMap["E3DELEMENTXYPLANE"] = "e3DElementXYPlane";
            m_HashMap["E3DELEMENTXZPLANE"] = "e3DElementXZPlane";
            m_HashMap["E3DELEMENTYZPLANE"] = "e3DElementYZPlane";
            m_HashMap["E3DELEMENTXAXISNUMBERS"] = "e3DElementXAxisNumbers";
            m_HashMap["E3DELEMENTYAXISNUMBERS"] = "e3DElementYAxisNumbers";
            m_HashMap["E3DELEMENTZAXISNUMBERS"] = "e3DElementZAxisNumbers";
            m_HashMap["E3DELEMENTXAXISLABEL"] = "e3DElementXAxisLabel";
            m_HashMap["E3DELEMENTYAXISLABEL"] = "e3DElementYAxisLabel";
            m_HashMap["E3DELEMENTZAXISLABEL"] = "e3DElementZAxisLabel";
            m_HashMap["E3DELEMENTCURVELEGEND"] = "e3DElementCurveLegend";
            m_HashMap["E3DELEMENTCOLORLEGEND"] = "e3DElementColorLegend";
            m_HashMap["E3DELEMENTCURVE"] = "e3DElementCurve";
            m_HashMap["E3DELEMENTCURVEENDLABEL"] = "e3DElementCurveEndLabel";
            m_HashMap["E3DELEMENTCURVECOORDINATE"] = "e3DElementCurveCoordinate";
            m_HashMap["E3DELEMENTCURVECOMMENT"] = "e3DElementCurveComment";
            m_HashMap["E3DELEMENTCURVEISOLABEL1"] = "e3DElementCurveIsoLabel1";
            m_HashMap["E3DELEMENTCURVEISOLABEL2"] = "e3DElementCurveIsoLabel2";

            // reportObject.common.enum.e2DTableElementType
            m_HashMap["E2DTABLEELEMENTMAIN"] = "e2DTableElementMain";
            // The 2D table element names include border lines and columns.
            // E2DTABLEELEMENTCOLUMNLINE and E2DTABLEELEMENTCOLUMN are distinct keys.
            m_HashMap["E2DTABLEELEMENTHEADER"] = "e2DTableElementHeader";
            m_HashMap["E2DTABLEELEMENTHEADERBORDERLINE"] = "e2DTableElementHeaderBorderLine";
            m_HashMap["E2DTABLEELEMENTCOLUMNLINE"] = "e2DTableElementColumnLine";
            m_HashMap["E2DTABLEELEMENTCOLUMN"] = "e2DTableElementColumn";

            // reportObject.common.enum.e3DTableElementType
            m_HashMap["E3DTABLEELEMENTMAIN"] = "e3DTableElementMain";
            // The 3D table element names have separate X and Y label and border-line keys.
            // E3DTABLEELEMENTYHEADERBORDERLINE returns e3DTableElementYHeaderBorderLine.
            m_HashMap["E3DTABLEELEMENTXVALUES"] = "e3DTableElementXValues";
            m_HashMap["E3DTABLEELEMENTYVALUES"] = "e3DTableElementYValues";
            m_HashMap["E3DTABLEELEMENTZVALUES"] = "e3DTableElementZValues";
            m_HashMap["E3DTABLEELEMENTXLABEL"] = "e3DTableElementXLabel";
            m_HashMap["E3DTABLEELEMENTXLABELBORDERLINE"] = "e3DTableElementXLabelBorderLine";
            m_HashMap["E3DTABLEELEMENTXHEADERBORDERLINE"] = "e3DTableElementXHeaderBorderLine";
            m_HashMap["E3DTABLEELEMENTYLABEL"] = "e3DTableElementYLabel";
            m_HashMap["E3DTABLEELEMENTYLABELBORDERLINE"] = "e3DTableElementYLabelBorderLine";
            m_HashMap["E3DTABLEELEMENTYHEADERBORDERLINE"] = "e3DTableElementYHeaderBorderLine";

            // reportObject.common.enum.eCommentElementType
            m_HashMap["ECOMMENTELEMENTMAIN"] = "eCommentElementMain";
            // The comment element is the main part or its arrow. ECOMMENTELEMENTARROW returns
            // eCommentElementArrow.
            m_HashMap["ECOMMENTELEMENTARROW"] = "eCommentElementArrow";

            // reportObject.common.enum.eCommentFrame
            m_HashMap["ECOMMENTFRAMETOP"] = "eCommentFrameTop";
            // The comment frame names give a side. ECOMMENTFRAMELEFT returns eCommentFrameLeft.
            m_HashMap["ECOMMENTFRAMEBOTTOM"] = "eCommentFrameBottom";
            m_HashMap["ECOMMENTFRAMELEFT"] = "eCommentFrameLeft";
            m_HashMap["ECOMMENTFRAMERIGHT"] = "eCommentFrameRight";

            // reportObject.common.enum.eColorIndex
            m_HashMap["ECOLORINDEXNONE"] = "eColorIndexNone";
            // The color index names include palette and fill entries alongside the plain colors.
            // ECOLORINDEXGLOBALCOLORPALETTE2 returns eColorIndexGlobalColorPalette2, with its
            // digit kept as text.
            m_HashMap["ECOLORINDEXBLACK"] = "eColorIndexBlack";
            m_HashMap["ECOLORINDEXRED"] = "eColorIndexRed";
            m_HashMap["ECOLORINDEXGREEN"] = "eColorIndexGreen";
            m_HashMap["ECOLORINDEXBLUE"] = "eColorIndexBlue";
            m_HashMap["ECOLORINDEXVIOLET"] = "eColorIndexViolet";
            m_HashMap["ECOLORINDEXTURQUOISE"] = "eColorIndexTurquoise";
            m_HashMap["ECOLORINDEXGREY"] = "eColorIndexGrey";
            m_HashMap["ECOLORINDEXYELLOW"] = "eColorIndexYellow";
            m_HashMap["ECOLORINDEXDARKRED"] = "eColorIndexDarkRed";
            m_HashMap["ECOLORINDEXDARKGREEN"] = "eColorIndexDarkGreen";
            m_HashMap["ECOLORINDEXDARKBLUE"] = "eColorIndexDarkBlue";
            m_HashMap["ECOLORINDEXDARKVIOLET"] = "eColorIndexDarkViolet";
            m_HashMap["ECOLORINDEXDARKTURQUOISE"] = "eColorIndexDarkTurquoise";
            m_HashMap["ECOLORINDEXDARKGREY"] = "eColorIndexDarkGrey";
            m_HashMap["ECOLORINDEXDARKYELLOW"] = "eColorIndexDarkYellow";
            m_HashMap["ECOLORINDEXWHITE"] = "eColorIndexWhite";
            m_HashMap["ECOLORINDEXOTHERCOLORS"] = "eColorIndexOtherColors";
            m_HashMap["ECOLORINDEXPALETTE"] = "eColorIndexPalette";
            m_HashMap["ECOLORINDEXGLOBALCOLORPALETTE1"] = "eColorIndexGlobalColorPalette1";
            m_HashMap["ECOLORINDEXGLOBALCOLORPALETTE2"] = "eColorIndexGlobalColorPalette2";
            m_HashMap["ECOLORINDEXGLOBALCOLORPALETTE3"] = "eColorIndexGlobalColorPalette3";
            m_HashMap["ECOLORINDEXFILLEFFECTS"] = "eColorIndexFillEffects";

            // reportObject.common.enum.ePredefinedColor
            m_HashMap["EPREDEFINEDCOLORNONE"] = "ePredefinedColorNone";
            // The predefined color names repeat the plain color words under a different prefix.
            // EPREDEFINEDCOLORRED and ECOLORINDEXRED are two entries.
            m_HashMap["EPREDEFINEDCOLORBLACK"] = "ePredefinedColorBlack";
            m_HashMap["EPREDEFINEDCOLORRED"] = "ePredefinedColorRed";
            m_HashMap["EPREDEFINEDCOLORGREEN"] = "ePredefinedColorGreen";
            m_HashMap["EPREDEFINEDCOLORBLUE"] = "ePredefinedColorBlue";
            m_HashMap["EPREDEFINEDCOLORVIOLET"] = "ePredefinedColorViolet";
            m_HashMap["EPREDEFINEDCOLORTURQUOISE"] = "ePredefinedColorTurquoise";
            m_HashMap["EPREDEFINEDCOLORGREY"] = "ePredefinedColorGrey";
            m_HashMap["EPREDEFINEDCOLORYELLOW"] = "ePredefinedColorYellow";
            m_HashMap["EPREDEFINEDCOLORDARKRED"] = "ePredefinedColorDarkRed";
            m_HashMap["EPREDEFINEDCOLORDARKGREEN"] = "ePredefinedColorDarkGreen";
            m_HashMap["EPREDEFINEDCOLORDARKBLUE"] = "ePredefinedColorDarkBlue";
            m_HashMap["EPREDEFINEDCOLORDARKVIOLET"] = "ePredefinedColorDarkViolet";
            m_HashMap["EPREDEFINEDCOLORDARKTURQUOISE"] = "ePredefinedColorDarkTurquoise";
            m_HashMap["EPREDEFINEDCOLORDARKGREY"] = "ePredefinedColorDarkGrey";
            m_HashMap["EPREDEFINEDCOLORDARKYELLOW"] = "ePredefinedColorDarkYellow";
            m_HashMap["EPREDEFINEDCOLORWHITE"] = "ePredefinedColorWhite";

            // The surface color sources are an iso-value table or one of the numbered global
            // palettes. E3DCHARACTERISTICSURFACECOLORGLOBALCOLORPALETTE3 returns
            // e3DCharacteristicSurfaceColorGlobalColorPalette3.
            m_HashMap["E3DCHARACTERISTICSURFACECOLORISOVALUETABLE"] = "e3DCharacteristicSurfaceColorIsoValueTable";
            m_HashMap["E3DCHARACTERISTICSURFACECOLORGLOBALCOLORPALETTE1"] = "e3DCharacteristicSurfaceColorGlobalColorPalette1";
            m_HashMap["E3DCHARACTERISTICSURFACECOLORGLOBALCOLORPALETTE2"] = "e3DCharacteristicSurfaceColorGlobalColorPalette2";
            m_HashMap["E3DCHARACTERISTICSURFACECOLORGLOBALCOLORPALETTE3"] = "e3DCharacteristicSurfaceColorGlobalColorPalette3";

            // reportObject.common.enum.eLineWidth
            m_HashMap["ELINEWIDTHMIN"] = "eLineWidthMin";
            // The four-digit part of each line-width name is kept as text, leading zeros included.
            // ELINEWIDTH0025 maps to eLineWidth0025, and no width value is computed here.
            m_HashMap["ELINEWIDTH0025"] = "eLineWidth0025";
            m_HashMap["ELINEWIDTH0035"] = "eLineWidth0035";
            m_HashMap["ELINEWIDTH0050"] = "eLineWidth0050";
            m_HashMap["ELINEWIDTH0070"] = "eLineWidth0070";
            m_HashMap["ELINEWIDTH0100"] = "eLineWidth0100";
            m_HashMap["ELINEWIDTH0140"] = "eLineWidth0140";
            m_HashMap["ELINEWIDTH0200"] = "eLineWidth0200";
            m_HashMap["ELINEWIDTH0280"] = "eLineWidth0280";
            m_HashMap["ELINEWIDTH0400"] = "eLineWidth0400";
            m_HashMap["ELINEWIDTH0560"] = "eLineWidth0560";
            m_HashMap["ELINEWIDTH0800"] = "eLineWidth0800";
            m_HashMap["ELINEWIDTH1120"] = "eLineWidth1120";
            m_HashMap["ELINEWIDTH1600"] = "eLineWidth1600";
            m_HashMap["ELINEWIDTH2240"] = "eLineWidth2240";
            m_HashMap["ELINEWIDTH3200"] = "eLineWidth3200";

            // reportObject.common.enum.eImageExportType
            m_HashMap["EIMAGEEXPORTTYPEEMF"] = "eImageExportTypeEMF";
            // The export type names end in an upper-case file format code, so the key and value
            // differ only in the lowercase letters before it. EIMAGEEXPORTTYPEPNG returns
            // eImageExportTypePNG.
            m_HashMap["EIMAGEEXPORTTYPEPNG"] = "eImageExportTypePNG";
            m_HashMap["EIMAGEEXPORTTYPEJPG"] = "eImageExportTypeJPG";
            m_HashMap["EIMAGEEXPORTTYPEGIF"] = "eImageExportTypeGIF";
            m_HashMap["EIMAGEEXPORTTYPETIF"] = "eImageExportTypeTIF";
            // The JPG depth names mix letters and digits, as eJPGBitsPerPixelRGB24YUV444.
            // Upper-casing changes only the lowercase letters, giving EJPGBITSPERPIXELRGB24YUV444.
            m_HashMap["EJPGBITSPERPIXELRGB24YUV444"] = "eJPGBitsPerPixelRGB24YUV444";
            m_HashMap["EJPGBITSPERPIXELRGB24YUV422"] = "eJPGBitsPerPixelRGB24YUV422";
            m_HashMap["EJPGBITSPERPIXELRGB24YUV411"] = "eJPGBitsPerPixelRGB24YUV411";
            m_HashMap["EJPGBITSPERPIXELGRAY8YUV400"] = "eJPGBitsPerPixelGray8YUV400";
            // The PNG depths keep two-digit forms with a leading zero, as EPNGBITSPERPIXELRGB01. A
            // key written as RGB1 misses.
            m_HashMap["EPNGBITSPERPIXELRGB01"] = "ePNGBitsPerPixelRGB01";
            m_HashMap["EPNGBITSPERPIXELRGB04"] = "ePNGBitsPerPixelRGB04";
            m_HashMap["EPNGBITSPERPIXELRGB08"] = "ePNGBitsPerPixelRGB08";
            m_HashMap["EPNGBITSPERPIXELRGB24"] = "ePNGBitsPerPixelRGB24";
            m_HashMap["EPNGBITSPERPIXELRGB32"] = "ePNGBitsPerPixelRGB32";
            // The GIF depths use one-digit forms, as EGIFBITSPERPIXELRGB1. They are separate from
            // the TIF keys below, which use the same digits.
            m_HashMap["EGIFBITSPERPIXELRGB1"] = "eGIFBitsPerPixelRGB1";
            m_HashMap["EGIFBITSPERPIXELRGB4"] = "eGIFBitsPerPixelRGB4";
            m_HashMap["EGIFBITSPERPIXELRGB8"] = "eGIFBitsPerPixelRGB8";
            // The TIF depths include CMYK forms. ETIFBITSPERPIXELCMYK32 returns
            // eTIFBitsPerPixelCMYK32.
            m_HashMap["ETIFBITSPERPIXELRGB1"] = "eTIFBitsPerPixelRGB1";
            m_HashMap["ETIFBITSPERPIXELRGB4"] = "eTIFBitsPerPixelRGB4";
            m_HashMap["ETIFBITSPERPIXELRGB8"] = "eTIFBitsPerPixelRGB8";
            m_HashMap["ETIFBITSPERPIXELRGB16"] = "eTIFBitsPerPixelRGB16";
            m_HashMap["ETIFBITSPERPIXELRGB24"] = "eTIFBitsPerPixelRGB24";
            m_HashMap["ETIFBITSPERPIXELRGB32"] = "eTIFBitsPerPixelRGB32";
            m_HashMap["ETIFBITSPERPIXELCMYK24"] = "eTIFBitsPerPixelCMYK24";
            m_HashMap["ETIFBITSPERPIXELCMYK32"] = "eTIFBitsPerPixelCMYK32";

            // reportObject.common.enum.eExpansionMode
            m_HashMap["ECURVEEXPANSIONMODESORTBYGROUPS"] = "eCurveExpansionModeSortByGroups";
            // The curve and column expansion names share SORTBY words but not their prefix.
            // ECOLUMNEXPANSIONMODEUSEDEFAULT has no curve counterpart here.
            m_HashMap["ECURVEEXPANSIONMODESORTBYCHANNELS"] = "eCurveExpansionModeSortByChannels";
            m_HashMap["ECOLUMNEXPANSIONMODEUSEDEFAULT"] = "eColumnExpansionModeUseDefault";
            m_HashMap["ECOLUMNEXPANSIONMODESORTBYGROUPS"] = "eColumnExpansionModeSortByGroups";
            m_HashMap["ECOLUMNEXPANSIONMODESORTBYCHANNELS"] = "eColumnExpansionModeSortByChannels";

            // reportObject.common.enum.ePartialLoadTolerance
            m_HashMap["E3DPARTIALLOADTOLERANCERELATIVE"] = "e3DPartialLoadToleranceRelative";
            // The partial-load tolerance is relative or absolute. E3DPARTIALLOADTOLERANCEABSOLUTE
            // returns e3DPartialLoadToleranceAbsolute.
            m_HashMap["E3DPARTIALLOADTOLERANCEABSOLUTE"] = "e3DPartialLoadToleranceAbsolute";

            // reportObject.common.enum.eHyperbolaCalculation
            m_HashMap["E3DHYPERBOLACALCULATIONUNITBASED"] = "e3DHyperbolaCalculationUnitBased";
            // The hyperbola calculation is unit-based or manual. E3DHYPERBOLACALCULATIONMANUAL
            // returns e3DHyperbolaCalculationManual.
            m_HashMap["E3DHYPERBOLACALCULATIONMANUAL"] = "e3DHyperbolaCalculationManual";

            // reportObject.common.enum.eHyperbolaGradation
            m_HashMap["E3DHYPERBOLAGRADATIONAUTOMATIC"] = "e3DHyperbolaGradationAutomatic";
            // The hyperbola gradation is automatic or manual. E3DHYPERBOLAGRADATIONAUTOMATIC
            // returns e3DHyperbolaGradationAutomatic.
            m_HashMap["E3DHYPERBOLAGRADATIONMANUAL"] = "e3DHyperbolaGradationManual";

            // reportObject.common.enum.eAxisType
            m_HashMap["E2DAXISTYPEX"] = "e2DAxisTypeX";
            // The axis type names carry a 2D or 3D prefix, and only the 3D list has Z.
            // E2DAXISTYPEZ returns null.
            m_HashMap["E2DAXISTYPEY"] = "e2DAxisTypeY";
            m_HashMap["E3DAXISTYPEX"] = "e3DAxisTypeX";
            m_HashMap["E3DAXISTYPEY"] = "e3DAxisTypeY";
            m_HashMap["E3DAXISTYPEZ"] = "e3DAxisTypeZ";

            // enum described within "Axis" docs
            m_HashMap["ENUM3DTABLEAUTOINDEXMANUAL"] = "enum3DTableAutoIndexManual";
            // These values begin with enum rather than e, so their keys begin with ENUM3DTABLE.
            // Nothing in the map requires a leading e: the key is whatever the value is in
            // capitals.
            m_HashMap["ENUM3DTABLEAUTOINDEXCOMPLETEAUTOMATIC"] = "enum3DTableAutoIndexCompleteAutomatic";
            m_HashMap["ENUM3DTABLEAUTOINDEXCUSTOM"] = "enum3DTableAutoIndexCustom";

            // reportObject.common.enum.ePolarAxisMiniTickType
            m_HashMap["EPOLARAXISMINITICKTYPEBOTTOM"] = "ePolarAxisMiniTickTypeBottom";
            // The polar mini-tick types are bottom, top, both sides or circle.
            // EPOLARAXISMINITICKTYPECIRCLE returns ePolarAxisMiniTickTypeCircle.
            m_HashMap["EPOLARAXISMINITICKTYPETOP"] = "ePolarAxisMiniTickTypeTop";
            m_HashMap["EPOLARAXISMINITICKTYPEBOTHSIDES"] = "ePolarAxisMiniTickTypeBothSides";
            m_HashMap["EPOLARAXISMINITICKTYPECIRCLE"] = "ePolarAxisMiniTickTypeCircle";

            // reportObject.common.enum.eTextElementType
            m_HashMap["ETEXTELEMENTTYPEMAIN"] = "eTextElementTypeMain";

            // reportObject.common.enum.eArrowElementType
            m_HashMap["EARROWELEMENTTYPEMAIN"] = "eArrowElementTypeMain";

            // reportObject.common.enum.eCircleElementType
            m_HashMap["ECIRCLEELEMENTTYPEMAIN"] = "eCircleElementTypeMain";

            // reportObject.common.enum.eFormulaDisplayElementType
            m_HashMap["EFORMULADISPLAYELEMENTTYPEMAIN"] = "eFormulaDisplayElementTypeMain";
            // The formula display keys differ in form: EFORMULADISPLAYELEMENTTYPEMAIN has TYPE but
            // EFORMULADISPLAYELEMENTARROW does not. A caller has to use each key as written.
            m_HashMap["EFORMULADISPLAYELEMENTARROW"] = "eFormulaDisplayElementArrow";

            // reportObject.common.enum.eFrameElementType
            m_HashMap["EFRAMEELEMENTTYPEMAIN"] = "eFrameElementTypeMain";

            // reportObject.common.enum.eImageElementType
            m_HashMap["EIMAGEELEMENTTYPEMAIN"] = "eImageElementTypeMain";

            // The reference line mode is automatic or manual. E3DLABELREFERENCELINEMANUAL returns
            // e3DLabelReferenceLineManual.
            m_HashMap["E3DLABELREFERENCELINEAUTOMATIC"] = "e3DLabelReferenceLineAutomatic";
            m_HashMap["E3DLABELREFERENCELINEMANUAL"] = "e3DLabelReferenceLineManual";

            // The interpolation names keep their capital codes, as eInterpolationModeSISPL under
            // the e3D prefix. The key E3DINTERPOLATIONMODESISPL differs from that value only in
            // lowercase letters.
            m_HashMap["E3DINTERPOLATIONMODESISPL"] = "e3DInterpolationModeSISPL";
            m_HashMap["E3DINTERPOLATIONMODESCADI"] = "e3DInterpolationModeSCADI";
            m_HashMap["E3DINTERPOLATIONMODELINEAR"] = "e3DInterpolationModeLinear";

            // described in help as other.common.enum.ePropertyDataType
            m_HashMap["EPROPERTYDATATYPEINT32"] = "ePropertyDataTypeInt32";
            // The property data types name sized numbers and text. EPROPERTYDATATYPEFLOAT64
            // returns ePropertyDataTypeFloat64.
            m_HashMap["EPROPERTYDATATYPEFLOAT64"] = "ePropertyDataTypeFloat64";
            m_HashMap["EPROPERTYDATATYPESTRING"] = "ePropertyDataTypeString";
            m_HashMap["EPROPERTYDATATYPEDATE"] = "ePropertyDataTypeDate";

            // enum described within "Spider" docs
            m_HashMap["ESPIDERSHAPELINE"] = "eSpiderShapeLine";
            // The spider shape, line and scaling names share the ESPIDER prefix.
            // ESPIDERLINEROUNDED returns eSpiderLineRounded.
            m_HashMap["ESPIDERSHAPELINEANDPOINTS"] = "eSpiderShapeLineAndPoints";
            m_HashMap["ESPIDERLINELINEAR"] = "eSpiderLineLinear";
            m_HashMap["ESPIDERLINEROUNDED"] = "eSpiderLineRounded";
            m_HashMap["ESPIDERLINESTAIRED"] = "eSpiderLineStaired";
            m_HashMap["ESPIDERSCALINGLINEAR"] = "eSpiderScalingLinear";
            m_HashMap["ESPIDERSCALINGINVERTED"] = "eSpiderScalingInverted";

            // reportObject.common.enum.eSpiderElementType
            m_HashMap["ESPIDERELEMENTMAIN"] = "eSpiderElementMain";
            // The spider element names cover main, axis, numbers, label, curve and legend.
            // ESPIDERELEMENTAXISLABEL returns eSpiderElementAxisLabel.
            m_HashMap["ESPIDERELEMENTAXIS"] = "eSpiderElementAxis";
            m_HashMap["ESPIDERELEMENTAXISNUMBERS"] = "eSpiderElementAxisNumbers";
            m_HashMap["ESPIDERELEMENTAXISLABEL"] = "eSpiderElementAxisLabel";
            m_HashMap["ESPIDERELEMENTCURVE"] = "eSpiderElementCurve";
            m_HashMap["ESPIDERELEMENTCURVELEGEND"] = "eSpiderElementCurveLegend";

            // enum described within "PieChart" docs
            m_HashMap["ECATEGORYMODECHANNEL"] = "eCategoryModeChannel";
            // The category mode is a channel or free text. ECATEGORYMODEFREETEXT returns
            // eCategoryModeFreeText.
            m_HashMap["ECATEGORYMODEFREETEXT"] = "eCategoryModeFreeText";

            // enum described within "Spider" docs
            m_HashMap["ESPIDERDISPLAYMODESPIDER"] = "eSpiderDisplayModeSpider";
            // The spider display mode is spider or radar. ESPIDERDISPLAYMODERADAR returns
            // eSpiderDisplayModeRadar.
            m_HashMap["ESPIDERDISPLAYMODERADAR"] = "eSpiderDisplayModeRadar";

            // enum described within "Bar" docs
            m_HashMap["EBARSDISPLAYMODE2D"] = "eBarsDisplayMode2D";
            // EBARSSTACKMODE100PERCENT keeps its digits inside the word. Its value
            // eBarsStackMode100Percent upper-cases back to that key.
            m_HashMap["EBARSDISPLAYMODE3D"] = "eBarsDisplayMode3D";
            m_HashMap["EBARSSTACKMODEPHYSICAL"] = "eBarsStackModePhysical";
            m_HashMap["EBARSSTACKMODE100PERCENT"] = "eBarsStackMode100Percent";

            // enum described within "PieChart" docs
            m_HashMap["EPIECHARTDISPLAYMODEPIE"] = "ePieChartDisplayModePie";
            // The pie chart names cover display mode, slice edge and label position.
            // EPIECHARTLABELPOSITIONOUTSIDE returns ePieChartLabelPositionOutside.
            m_HashMap["EPIECHARTDISPLAYMODEDOUGHNUT"] = "ePieChartDisplayModeDoughnut";
            m_HashMap["EPIECHARTSLICEEDGEMODENONE"] = "ePieChartSliceEdgeModeNone";
            m_HashMap["EPIECHARTSLICEEDGEMODEAUTOMATIC"] = "ePieChartSliceEdgeModeAutomatic";
            m_HashMap["EPIECHARTLABELPOSITIONMANUAL"] = "ePieChartLabelPositionManual";
            m_HashMap["EPIECHARTLABELPOSITIONCENTERED"] = "ePieChartLabelPositionCentered";
            m_HashMap["EPIECHARTLABELPOSITIONINSIDE"] = "ePieChartLabelPositionInside";
            m_HashMap["EPIECHARTLABELPOSITIONOUTSIDE"] = "ePieChartLabelPositionOutside";

            // reportObject.common.enum.ePieChartElementType
            m_HashMap["EPIECHARTELEMENTMAIN"] = "ePieChartElementMain";
            // The pie chart element names are main, slice, label and legend.
            // EPIECHARTELEMENTLEGEND returns ePieChartElementLegend.
            m_HashMap["EPIECHARTELEMENTSLICE"] = "ePieChartElementSlice";
            m_HashMap["EPIECHARTELEMENTLABEL"] = "ePieChartElementLabel";
            m_HashMap["EPIECHARTELEMENTLEGEND"] = "ePieChartElementLegend";

            // The surface redundancy names are maximum, minimum or reference plane.
            // E3DSURFACEREDUNDANCYREFERENCEPLANE returns e3DSurfaceRedundancyReferencePlane.
            m_HashMap["E3DSURFACEREDUNDANCYMAXIMUM"] = "e3DSurfaceRedundancyMaximum";
            m_HashMap["E3DSURFACEREDUNDANCYMINIMUM"] = "e3DSurfaceRedundancyMinimum";
            m_HashMap["E3DSURFACEREDUNDANCYREFERENCEPLANE"] = "e3DSurfaceRedundancyReferencePlane";

            // The data reduction names cover the extreme kept, the type and the resolution.
            // E3DDATAREDUCTIONRESOLUTIONMEDIUM returns e3DDataReductionResolutionMedium.
            m_HashMap["E3DDATAREDUCTIONMAXIMUM"] = "e3DDataReductionMaximum";
            m_HashMap["E3DDATAREDUCTIONMINIMUM"] = "e3DDataReductionMinimum";
            m_HashMap["E3DDATAREDUCTIONTYPENONE"] = "e3DDataReductionTypeNone";
            m_HashMap["E3DDATAREDUCTIONTYPEGRID"] = "e3DDataReductionTypeGrid";
            m_HashMap["E3DDATAREDUCTIONTYPEPOINT"] = "e3DDataReductionTypePoint";
            m_HashMap["E3DDATAREDUCTIONRESOLUTIONLOW"] = "e3DDataReductionResolutionLow";
            m_HashMap["E3DDATAREDUCTIONRESOLUTIONMEDIUM"] = "e3DDataReductionResolutionMedium";
            m_HashMap["E3DDATAREDUCTIONRESOLUTIONHIGH"] = "e3DDataReductionResolutionHigh";

            // reportObject.common.enum.eBarPosition
            m_HashMap["EBARPOSITIONAUTO"] = "eBarPositionAuto";
            // The bar position is automatic, top or left. EBARPOSITIONLEFT returns
            // eBarPositionLeft.
            m_HashMap["EBARPOSITIONTOP"] = "eBarPositionTop";
            m_HashMap["EBARPOSITIONLEFT"] = "eBarPositionLeft";

            // reportObject.common.enum.eBarStyle
            m_HashMap["EBARSTYLEICON"] = "eBarStyleIcon";
            // The bar styles combine icon and caption. EBARSTYLEICONCAPTIONBELOW and
            // EBARSTYLEICONCAPTION are two entries.
            m_HashMap["EBARSTYLECAPTION"] = "eBarStyleCaption";
            m_HashMap["EBARSTYLEICONCAPTION"] = "eBarStyleIconCaption";
            m_HashMap["EBARSTYLEICONCAPTIONBELOW"] = "eBarStyleIconCaptionBelow";

            // reportObject.common.enum.eActObjType
            m_HashMap["EACTOBJTYPEBUTTON"] = "eActObjTypeButton";
            // In eActObjTypeCheckbutton the b is lowercase. Upper-casing still gives
            // EACTOBJTYPECHECKBUTTON, but the returned value keeps the lowercase b.
            m_HashMap["EACTOBJTYPECHECKBUTTON"] = "eActObjTypeCheckbutton";
            m_HashMap["EACTOBJTYPEPOPUP"] = "eActObjTypePopup";
            m_HashMap["EACTOBJTYPESEPARATOR"] = "eActObjTypeSeparator";

            // reportObject.common.enum.eActObjKind
            m_HashMap["EACTOBJKINDPRESET"] = "eActObjKindPreset";
            // The kind is preset or custom. EACTOBJKINDCUSTOM returns eActObjKindCustom.
            m_HashMap["EACTOBJKINDCUSTOM"] = "eActObjKindCustom";

            // reportObject.common.enum.eImport
            m_HashMap["EIMPORTASK"] = "eImportAsk";
            // The import names are ask, overwrite or skip. EIMPORTSKIP returns eImportSkip.
            m_HashMap["EIMPORTOVERWRITE"] = "eImportOverwrite";
            m_HashMap["EIMPORTSKIP"] = "eImportSkip";

            // reportObject.common.enum.eActObjShape
            m_HashMap["EACTOBJSHAPESTANDARD"] = "eActObjShapeStandard";
            // The shape is standard or tab. EACTOBJSHAPETAB returns eActObjShapeTab.
            m_HashMap["EACTOBJSHAPETAB"] = "eActObjShapeTab";

            // reportObject.common.enum.eActObjPictureFormat
            m_HashMap["EACTOBJPICTUREICO"] = "eActObjPictureIco";
            // The picture formats keep only a leading capital, as eActObjPictureBmp. The key
            // EACTOBJPICTUREBMP is that value in capitals.
            m_HashMap["EACTOBJPICTUREBMP"] = "eActObjPictureBmp";

            // The event names end in capital codes, as eActObjEventVBS and eActObjEventInternalID.
            // In the second, ID keeps both capitals in the returned value.
            m_HashMap["EACTOBJEVENTVBS"] = "eActObjEventVBS";
            m_HashMap["EACTOBJEVENTINTERNALID"] = "eActObjEventInternalID";

            // The config sets end in VBS, LS or XML. EACTOBJCONFIGSETLS returns
            // eActObjConfigSetLS.
            m_HashMap["EACTOBJCONFIGSETVBS"] = "eActObjConfigSetVBS";
            m_HashMap["EACTOBJCONFIGSETLS"] = "eActObjConfigSetLS";
            m_HashMap["EACTOBJCONFIGSETXML"] = "eActObjConfigSetXML";

            // reportObject.common.enum.eDataType
            m_HashMap["ENOTYPE"] = "eNoType";
            // These keys are very short, for example EI8 or ER64. Matching is whole-string, so EI8
            // never matches a longer key that contains it, and ESTRING never returns
            // ePropertyDataTypeString.
            m_HashMap["EI8"] = "eI8";
            m_HashMap["EBYTE"] = "eByte";
            m_HashMap["EI16"] = "eI16";
            m_HashMap["EI32"] = "eI32";
            m_HashMap["EI64"] = "eI64";
            m_HashMap["ER32"] = "eR32";
            m_HashMap["ER64"] = "eR64";
            m_HashMap["ETIME"] = "eTime";
            m_HashMap["ESTRING"] = "eString";
            m_HashMap["EU64"] = "eU64";
            m_HashMap["EU32"] = "eU32";
            m_HashMap["EU16"] = "eU16";
            m_HashMap["EENUM"] = "eEnum";

            // online.common.enum.eQueryType
            m_HashMap["EADVANCEDQUERY"] = "eAdvancedQuery";
            // The query types include datastore forms. EDATASTORETEXTQUERY and ETEXTQUERY are
            // separate keys.
            m_HashMap["ETEXTQUERY"] = "eTextQuery";
            m_HashMap["EDATASTOREQUERY"] = "eDataStoreQuery";
            m_HashMap["EDATASTORETEXTQUERY"] = "eDataStoreTextQuery";

            // online.common.enum.eDataTypeOpti
            m_HashMap["DATATYPEOPTIUNKNOWN"] = "DataTypeOptiUnknown";
            // These values start with DataTypeOpti, with no leading e, so their keys start with
            // DATATYPEOPTI. Looking up EDATATYPEOPTISTRING would miss.
            m_HashMap["DATATYPEOPTISTRING"] = "DataTypeOptiString";
            m_HashMap["DATATYPEOPTIFLOAT64"] = "DataTypeOptiFloat64";
            m_HashMap["DATATYPEOPTIINT32"] = "DataTypeOptiInt32";
            m_HashMap["DATATYPEOPTIDATE"] = "DataTypeOptiDate";
            m_HashMap["DATATYPEOPTIAUTOMATIC"] = "DataTypeOptiAutomatic";

            // The order-by names are none, ascending or descending. EORDERBYDESCENDING returns
            // eOrderByDescending.
            m_HashMap["ENOORDERBY"] = "eNoOrderBy";
            m_HashMap["EORDERBYASCENDING"] = "eOrderByAscending";
            m_HashMap["EORDERBYDESCENDING"] = "eOrderByDescending";

            // online.common.enum.eReindex
            m_HashMap["EREINDEXNEVER"] = "eReindexNever";
            // The reindex names include a key for each weekday as well as hourly, daily and
            // weekly. EREINDEXONSUNDAYS returns eReindexOnSundays.
            m_HashMap["EREINDEXHOURLY"] = "eReindexHourly";
            m_HashMap["EREINDEXDAILY"] = "eReindexDaily";
            m_HashMap["EREINDEXWEEKLY"] = "eReindexWeekly";
            m_HashMap["EREINDEXONMONDAYS"] = "eReindexOnMondays";
            m_HashMap["EREINDEXONTUESDAYS"] = "eReindexOnTuesdays";
            m_HashMap["EREINDEXONWEDNESDAYS"] = "eReindexOnWednesdays";
            m_HashMap["EREINDEXONTHURSDAYS"] = "eReindexOnThursdays";
            m_HashMap["EREINDEXONFRIDAYS"] = "eReindexOnFridays";
            m_HashMap["EREINDEXONSATURDAYS"] = "eReindexOnSaturdays";
            m_HashMap["EREINDEXONSUNDAYS"] = "eReindexOnSundays";

            // online.common.enum.eIndexerState
            m_HashMap["EINDEXERRUNNING"] = "eIndexerRunning";
            // The indexer state is running or paused. EINDEXERPAUSED returns eIndexerPaused.
            m_HashMap["EINDEXERPAUSED"] = "eIndexerPaused";

            // online.common.enum.eResetFilesStatus
            m_HashMap["ERESETFILESTIMEOUTED"] = "eResetFilesTimeouted";
            // The reset status names are kept as written, as eResetFilesTimeouted. The key
            // ERESETFILESTIMEOUTED is that value in capitals.
            m_HashMap["ERESETFILESFAILED"] = "eResetFilesFailed";
            m_HashMap["ERESETFILESNOTMYFILE"] = "eResetFilesNotMyFile";

            // online.common.enum.eIndexedStatus
            m_HashMap["EINDEXEDNOTYET"] = "eIndexedNotYet";
            // The indexed status names overlap in meaning with the reset names above but not in
            // key. EINDEXEDNOTMYFILE and ERESETFILESNOTMYFILE are separate entries.
            m_HashMap["EINDEXEDFAILURE"] = "eIndexedFailure";
            m_HashMap["EINDEXEDSUCCESS"] = "eIndexedSuccess";
            m_HashMap["EINDEXEDTIMEOUT"] = "eIndexedTimeout";
            m_HashMap["EINDEXEDNOTMYFILE"] = "eIndexedNotMyFile";
            m_HashMap["EINDEXEDUNKNOWN"] = "eIndexedUnknown";

            // online.common.enum.eDataTypeColumn
            m_HashMap["DATATYPECOLUMNUNKNOWN"] = "DataTypeColumnUnknown";
            // The column data types have no leading e. DATATYPECOLUMNDATE returns
            // DataTypeColumnDate.
            m_HashMap["DATATYPECOLUMNSTRING"] = "DataTypeColumnString";
            m_HashMap["DATATYPECOLUMNFLOAT64"] = "DataTypeColumnFloat64";
            m_HashMap["DATATYPECOLUMNINT32"] = "DataTypeColumnInt32";
            m_HashMap["DATATYPECOLUMNDATE"] = "DataTypeColumnDate";

            // online.common.enum.eDataType
            m_HashMap["DATATYPEUNKNOWN"] = "DataTypeUnknown";
            // DATATYPEUINT8 returns DataTypeUint8 with a lowercase i. The value, not the key,
            // decides the casing a caller gets back.
            m_HashMap["DATATYPEINT16"] = "DataTypeInt16";
            m_HashMap["DATATYPEINT32"] = "DataTypeInt32";
            m_HashMap["DATATYPEUINT8"] = "DataTypeUint8";
            m_HashMap["DATATYPEFLOAT32"] = "DataTypeFloat32";
            m_HashMap["DATATYPEFLOAT64"] = "DataTypeFloat64";
            m_HashMap["DATATYPESTRING"] = "DataTypeString";
            m_HashMap["DATATYPEENUM"] = "DataTypeEnum";
            m_HashMap["DATATYPEDATE"] = "DataTypeDate";

            // online.common.enum.eReference
            m_HashMap["EREFERENCEDEFAULT"] = "eReferenceDefault";
            // The reference names pair Name and Index. EREFERENCEINDEXNAME and EREFERENCENAMEINDEX
            // are different keys that return different values.
            m_HashMap["EREFERENCENAMENAME"] = "eReferenceNameName";
            m_HashMap["EREFERENCEINDEXNAME"] = "eReferenceIndexName";
            m_HashMap["EREFERENCENAMEINDEX"] = "eReferenceNameIndex";
            m_HashMap["EREFERENCEINDEXINDEX"] = "eReferenceIndexIndex";

            // online.common.enum.eListMergeMode
            m_HashMap["LISTMERGEMODEADD"] = "ListMergeModeAdd";
            // The merge mode names have no leading e. LISTMERGEMODESYMETRICDIFFERENCE returns
            // ListMergeModeSymetricDifference, exactly as stored.
            m_HashMap["LISTMERGEMODEUNION"] = "ListMergeModeUnion";
            m_HashMap["LISTMERGEMODEINTERSECTION"] = "ListMergeModeIntersection";
            m_HashMap["LISTMERGEMODEDIFFERENCE"] = "ListMergeModeDifference";
            m_HashMap["LISTMERGEMODESYMETRICDIFFERENCE"] = "ListMergeModeSymetricDifference";

            // online.common.enum.eDefault
            m_HashMap["EDEFAULT"] = "eDefault";
            // EDEFAULT and ETEXT are short whole-word keys. Because of whole-string matching, a
            // lookup of EDEFAULT does not return any of the longer EDEFAULT... entries.
            m_HashMap["ETEXT"] = "eText";

            // online.common.enum.eTransportDataFile
            m_HashMap["ETRANSPORTDATAFILE"] = "eTransportDataFile";
            // These two names share a heading but no prefix. EQUERYCONDITIONS returns
            // eQueryConditions.
            m_HashMap["EQUERYCONDITIONS"] = "eQueryConditions";

            // online.common.enum.eAggregate
            m_HashMap["EAGGREGATEDISTINCT"] = "eAggregateDistinct";
            // The aggregate names are distinct or min-max. EAGGREGATEMINMAX returns
            // eAggregateMinMax.
            m_HashMap["EAGGREGATEMINMAX"] = "eAggregateMinMax";

            // online.common.enum.eInheritance
            m_HashMap["EINHERITANCENONE"] = "eInheritanceNone";
            // The inheritance names differ from the property-inheritance ones further down only by
            // the PROP word. EINHERITANCENONE and EPROPINHERITANCENONE are separate entries.
            m_HashMap["EINHERITANCEMOVETOLOADEDLEVEL"] = "eInheritanceMoveToLoadedLevel";
            m_HashMap["EINHERITANCECOPYTOCHANNELLEVEL"] = "eInheritanceCopyToChannelLevel";
            m_HashMap["EINHERITANCEAUTOMATIC"] = "eInheritanceAutomatic";

            // online.common.enum.eNamingSchema
            m_HashMap["ENAMINGSCHEMATYPENAMEPROPERTYNAME"] = "eNamingSchemaTypeNamePropertyName";
            // The naming schemas stack words. ENAMINGSCHEMATYPENAMEPROPERTYNAME and
            // ENAMINGSCHEMAPROPERTYNAME are both stored, and each is found only by its full key.
            m_HashMap["ENAMINGSCHEMAPATHPROPERTYNAME"] = "eNamingSchemaPathPropertyName";
            m_HashMap["ENAMINGSCHEMAPROPERTYNAME"] = "eNamingSchemaPropertyName";
            m_HashMap["ENAMINGSCHEMAAUTOMATIC"] = "eNamingSchemaAutomatic";

            // online.common.enum.eInheritanceSeparator
            m_HashMap["EINHERITANCESEPARATORAUTOMATIC"] = "eInheritanceSeparatorAutomatic";
            // The separator is automatic, underscore or tilde. The names spell out the character,
            // as EINHERITANCESEPARATORTILDE.
            m_HashMap["EINHERITANCESEPARATORUNDERSCORE"] = "eInheritanceSeparatorUnderscore";
            m_HashMap["EINHERITANCESEPARATORTILDE"] = "eInheritanceSeparatorTilde";

            // movenda.common.enum.ePluginCode
            m_HashMap["EPLUGINCODEUNKNOWN"] = "ePluginCodeUnknown";
            // The plugin code names keep inner capitals such as VbCrypt. EPLUGINCODEVBCRYPT
            // returns ePluginCodeVbCrypt with those capitals restored.
            m_HashMap["EPLUGINCODEVBS"] = "ePluginCodeVbs";
            m_HashMap["EPLUGINCODEVBCRYPT"] = "ePluginCodeVbCrypt";
            m_HashMap["EPLUGINCODEC"] = "ePluginCodeC";
            m_HashMap["EPLUGINCODELABVIEW"] = "ePluginCodeLabVIEW";

            // online.common.enum.eState
            m_HashMap["ESTATEEMPTY"] = "eStateEmpty";
            // The state names are empty, last used or from file. ESTATEFROMFILE returns
            // eStateFromFile.
            m_HashMap["ESTATELASTUSED"] = "eStateLastUsed";
            m_HashMap["ESTATEFROMFILE"] = "eStateFromFile";

            // online.common.enum.eBrowserState
            m_HashMap["EBROWSERSTATEEMPTY"] = "eBrowserStateEmpty";
            // The browser state names share EMPTY and LASTUSED with the names above but carry the
            // BROWSER word, so they are separate keys.
            m_HashMap["EBROWSERSTATELASTUSED"] = "eBrowserStateLastUsed";
            m_HashMap["EBROWSERSTATEFIRSTLAYER"] = "eBrowserStateFirstLayer";

            // online.common.enum.eTreeSort
            m_HashMap["ETREENOSORT"] = "eTreeNoSort";
            // The tree sort is none or alphabetical. ETREESORTALPHABETICALLY returns
            // eTreeSortAlphabetically.
            m_HashMap["ETREESORTALPHABETICALLY"] = "eTreeSortAlphabetically";

            // online.common.enum.eDataPluginSync
            m_HashMap["EDATAPLUGINSYNCNONE"] = "eDataPluginSyncNone";
            // The sync names are none, automatic or enforce, as written in eDataPluginSyncEmforce.
            // The key EDATAPLUGINSYNCEMFORCE is that value in capitals.
            m_HashMap["EDATAPLUGINSYNCAUTO"] = "eDataPluginSyncAuto";
            m_HashMap["EDATAPLUGINSYNCEMFORCE"] = "eDataPluginSyncEmforce";

            // The load-operation names are short single words. ELOAD is not a prefix match for
            // ELOADRETURNELEMENTS further down; each needs its full key.
            m_HashMap["ELOAD"] = "eLoad";
            m_HashMap["EREGISTER"] = "eRegister";
            m_HashMap["EAPPEND"] = "eAppend";
            m_HashMap["EEXPAND"] = "eExpand";

            // online.common.enum.eBulkDataLoading
            m_HashMap["EBULKDATALOADINGIMMEDIATELY"] = "eBulkDataLoadingImmediately";
            m_HashMap["EBULKDATALOADINGONFIRSTACCESS"] = "eBulkDataLoadingOnFirstAccess";
            m_HashMap["EBULKDATALOADINGONWRITEACCESS"] = "eBulkDataLoadingOnWriteAccess";

            // online.common.enum.ePropInheritance
            m_HashMap["EPROPINHERITANCENONE"] = "ePropInheritanceNone";
            // The property inheritance names mirror the inheritance names above but have no
            // automatic entry. EPROPINHERITANCEAUTOMATIC returns null.
            m_HashMap["EPROPINHERITANCEMOVETOLOADEDLEVEL"] = "ePropInheritanceMoveToLoadedLevel";
            m_HashMap["EPROPINHERITANCECOPYTOCHANNELLEVEL"] = "ePropInheritanceCopyToChannelLevel";

            // online.common.enum.ePropNamingSchema
            m_HashMap["EPROPNAMINGSCHEMATYPENAMEPROPERTYNAME"] = "ePropNamingSchemaTypeNamePropertyName";
            // The property naming schemas drop the automatic entry that the plain naming schemas
            // have. EPROPNAMINGSCHEMAAUTOMATIC is not stored.
            m_HashMap["EPROPNAMINGSCHEMAPATHPROPERTYNAME"] = "ePropNamingSchemaPathPropertyName";
            m_HashMap["EPROPNAMINGSCHEMAPROPERTYNAME"] = "ePropNamingSchemaPropertyName";

            // The property separators also lack an automatic entry. EPROPINHERITANCESEPARATORTILDE
            // returns ePropInheritanceSeparatorTilde.
            m_HashMap["EPROPINHERITANCESEPARATORUNDERSCORE"] = "ePropInheritanceSeparatorUnderscore";
            m_HashMap["EPROPINHERITANCESEPARATORTILDE"] = "ePropInheritanceSeparatorTilde";

            // The load-return names pick which level of element comes back.
            // ELOADRETURNHIGHESTLEVELELEMENTS returns eLoadReturnHighestLevelElements.
            m_HashMap["ELOADRETURNHIGHESTLEVELELEMENTS"] = "eLoadReturnHighestLevelElements";
            m_HashMap["ELOADRETURNELEMENTS"] = "eLoadReturnElements";
            m_HashMap["ELOADRETURNGROUPELEMENTS"] = "eLoadReturnGroupElements";
            m_HashMap["ELOADRETURNCHANNELELEMENTS"] = "eLoadReturnChannelElements";

            // online.common.enum.eAppendCheckGroupName
            m_HashMap["EAPPENDCHECKGROUPNAMEEQUAL"] = "eAppendCheckGroupNameEqual";
            // The group-name check is equal, none or automatic. EAPPENDCHECKGROUPNAMENONE returns
            // eAppendCheckGroupNameNone.
            m_HashMap["EAPPENDCHECKGROUPNAMENONE"] = "eAppendCheckGroupNameNone";
            m_HashMap["EAPPENDCHECKGROUPNAMEAUTOMATIC"] = "eAppendCheckGroupNameAutomatic";

            // online.common.enum.eReductionIntervalMode
            m_HashMap["EREDUCTIONINTERVALMODECOUNT"] = "eReductionIntervalModeCount";
            // The reduction interval is set by count or by width. EREDUCTIONINTERVALMODEWIDTH
            // returns eReductionIntervalModeWidth.
            m_HashMap["EREDUCTIONINTERVALMODEWIDTH"] = "eReductionIntervalModeWidth";

            // online.common.enum.eReductionIntervalFunction
            m_HashMap["EREDUCTIONINTERVALFIRSTVALUE"] = "eReductionIntervalFirstValue";
            // The reduction functions are first value, minimum, maximum or mean.
            // EREDUCTIONINTERVALMEANVALUE returns eReductionIntervalMeanValue.
            m_HashMap["EREDUCTIONINTERVALMINIMUM"] = "eReductionIntervalMinimum";
            m_HashMap["EREDUCTIONINTERVALMAXIMUM"] = "eReductionIntervalMaximum";
            m_HashMap["EREDUCTIONINTERVALMEANVALUE"] = "eReductionIntervalMeanValue";

            // online.common.enum.eChannelLoading
            m_HashMap["ECHANNELLOADINGTODEFAULTGROUP"] = "eChannelLoadingToDefaultGroup";
            // Channel loading goes to the default group or keeps the parent group.
            // ECHANNELLOADINGWITHPARENTGROUP returns eChannelLoadingWithParentGroup.
            m_HashMap["ECHANNELLOADINGWITHPARENTGROUP"] = "eChannelLoadingWithParentGroup";

            // online.common.enum.eChnRelation
            m_HashMap["ECHNRELATIONNONE"] = "eChnRelationNone";
            // The channel relation is none or XY. ECHNRELATIONXY returns eChnRelationXY, with Chn
            // kept as written.
            m_HashMap["ECHNRELATIONXY"] = "eChnRelationXY";

            // online.common.enum.eUpdateSource
            m_HashMap["EUPDATESOURCENIWEB"] = "eUpdateSourceNiWeb";
            // The update source names keep mixed capitals, as eUpdateSourceNiDFSE. The key
            // EUPDATESOURCENIDFSE differs only in the lowercase letters.
            m_HashMap["EUPDATESOURCENIDFSE"] = "eUpdateSourceNiDFSE";

            // online.common.enum.eComparison
            m_HashMap["ECOMPNOVERSION"] = "eCompNoVersion";
            // The comparison names describe how versions relate. ECOMPUNKNOWNVERSION returns
            // eCompUnknownVersion.
            m_HashMap["ECOMPSAMEVERSION"] = "eCompSameVersion";
            m_HashMap["ECOMPLOWERVERSION"] = "eCompLowerVersion";
            m_HashMap["ECOMPHIGHERVERSION"] = "eCompHigherVersion";
            m_HashMap["ECOMPUNKNOWNVERSION"] = "eCompUnknownVersion";

            // online.common.enum.actObj
            m_HashMap["EDATASTORE"] = "eDataStore";
            // The two store names differ in their last word. EDATAFINDER returns eDataFinder.
            m_HashMap["EDATAFINDER"] = "eDataFinder";

            // The focus targets are the query form, the tree or list, or the property window.
            // ESETFOCUSTOPROPERTYWND returns eSetFocusToPropertyWnd.
            m_HashMap["ESETFOCUSTOQUERYFORM"] = "eSetFocusToQueryForm";
            m_HashMap["ESETFOCUSTOTREEORLIST"] = "eSetFocusToTreeOrList";
            m_HashMap["ESETFOCUSTOPROPERTYWND"] = "eSetFocusToPropertyWnd";

            // online.qis.common.enum.eMode
            m_HashMap["EQISMODEQUERY"] = "eQISModeQuery";
            // The mode names keep QIS in capitals. EQISMODEINFOSET returns eQISModeInfoSet.
            m_HashMap["EQISMODERESULTSLIST"] = "eQISModeResultsList";
            m_HashMap["EQISMODEINFOSET"] = "eQISModeInfoSet";

            // online.qis.common.enum.eLicense
            m_HashMap["ELICENSEBASE"] = "eLicenseBase";
            // The license names end with a level word or code. ELICENSEASAM returns eLicenseASAM.
            m_HashMap["ELICENSEADVANCED"] = "eLicenseAdvanced";
            m_HashMap["ELICENSEPROFESSIONAL"] = "eLicenseProfessional";
            m_HashMap["ELICENSEASAM"] = "eLicenseASAM";

            // online.qis.common.enum.eQueryForm
            m_HashMap["EADVANCEDQUERYFORM"] = "eAdvancedQueryForm";
            // The query form is advanced or quick. EQUICKQUERYFORM returns eQuickQueryForm.
            m_HashMap["EQUICKQUERYFORM"] = "eQuickQueryForm";

            // online.qis.common.enum.eResultsMode
            m_HashMap["ERESULTSMODEELEMENTS"] = "eResultsModeElements";
            // The results mode lists elements or properties. ERESULTSMODEPROPERTIES returns
            // eResultsModeProperties.
            m_HashMap["ERESULTSMODEPROPERTIES"] = "eResultsModeProperties";

            // online.qis.common.enum.eSelection
            m_HashMap["ECOLUMNSSELECTION"] = "eColumnsSelection";
            // The selection names are columns, elements or cells. ECELLSSELECTION returns
            // eCellsSelection.
            m_HashMap["EELEMENTSSELECTION"] = "eElementsSelection";
            m_HashMap["ECELLSSELECTION"] = "eCellsSelection";

            // online.qis.common.enum.eResultsHdrMode
            m_HashMap["ERESULTSHDRMODELEVELPROPERTY"] = "eResultsHdrModeLevelProperty";
            // The header mode shows a level with the property, or the property alone.
            // ERESULTSHDRMODEPROPERTY returns eResultsHdrModeProperty.
            m_HashMap["ERESULTSHDRMODEPROPERTY"] = "eResultsHdrModeProperty";

            // online.qis.common.enum.eRefresh
            m_HashMap["EREFRESHALL"] = "eRefreshAll";
            // The refresh names name their target. EREFRESHBROWSESETTINGSQUERYFORM and
            // EREFRESHBROWSESETTINGSBROWSER are two keys.
            m_HashMap["EREFRESHDISPLAY"] = "eRefreshDisplay";
            m_HashMap["EREFRESHBROWSESETTINGSBROWSER"] = "eRefreshBrowseSettingsBrowser";
            m_HashMap["EREFRESHPROPERTYSTATE"] = "eRefreshPropertyState";
            m_HashMap["EREFRESHBROWSESETTINGSQUERYFORM"] = "eRefreshBrowseSettingsQueryForm";

            // online.qis.common.enum.eCSVExport
            m_HashMap["ECSVEXPORTDELIMITERTAB"] = "eCSVExportDelimiterTab";
            // The CSV export names cover delimiter, decimal sign and encoding.
            // ECSVEXPORTENCODINGANSI returns eCSVExportEncodingAnsi, where Ansi is not all
            // capitals.
            m_HashMap["ECSVEXPORTDELIMITERCOMMA"] = "eCSVExportDelimiterComma";
            m_HashMap["ECSVEXPORTDELIMITERSEMICOLON"] = "eCSVExportDelimiterSemicolon";
            m_HashMap["ECSVEXPORTDELIMITERSPACE"] = "eCSVExportDelimiterSpace";
            m_HashMap["ECSVEXPORTDECIMALSIGNPOINT"] = "eCSVExportDecimalSignPoint";
            m_HashMap["ECSVEXPORTDECIMALSIGNCOMMA"] = "eCSVExportDecimalSignComma";
            m_HashMap["ECSVEXPORTENCODINGUNICODE"] = "eCSVExportEncodingUnicode";
            m_HashMap["ECSVEXPORTENCODINGANSI"] = "eCSVExportEncodingAnsi";

            // result.common.enum.eAdaptorCollection
            m_HashMap["EADAPTORCOLLECTIONNONE"] = "eAdaptorCollectionNone";
            // The adaptor collection is none, input or output. EADAPTORCOLLECTIONOUTPUT returns
            // eAdaptorCollectionOutput.
            m_HashMap["EADAPTORCOLLECTIONINPUT"] = "eAdaptorCollectionInput";
            m_HashMap["EADAPTORCOLLECTIONOUTPUT"] = "eAdaptorCollectionOutput";

            // result.common.enum.eOutputUnitEvaluation
            m_HashMap["EOUTPUTUNITEVALNONE"] = "eOutputUnitEvalNone";
            // The output-unit names use Eval and Convert words. EOUTPUTUNITEVALNONE has no
            // matching ...CONVERTNONE key.
            m_HashMap["EOUTPUTUNITCONVERTTOSYMBOL"] = "eOutputUnitConvertToSymbol";
            m_HashMap["EOUTPUTUNITCONVERTTOCHNUNIT"] = "eOutputUnitConvertToChnUnit";
            m_HashMap["EOUTPUTUNITCREATEPROPERTY"] = "eOutputUnitCreateProperty";

            // result.common.enum.eAdaptorType
            m_HashMap["EADAPTORTYPEVALUE"] = "eAdaptorTypeValue";
            // The adaptor types are value, channel or channel list. EADAPTORTYPECHANNELLIST and
            // EADAPTORTYPECHANNEL are separate keys.
            m_HashMap["EADAPTORTYPECHANNEL"] = "eAdaptorTypeChannel";
            m_HashMap["EADAPTORTYPECHANNELLIST"] = "eAdaptorTypeChannelList";

            // result.common.enum.eReferenceType
            m_HashMap["EREFERENCETYPEVALUE"] = "eReferenceTypeValue";
            // The reference types name where a value is taken from.
            // EREFERENCETYPECHANNELGROUPPROPERTY returns eReferenceTypeChannelGroupProperty.
            m_HashMap["EREFERENCETYPEDATASETPROPERTY"] = "eReferenceTypeDataSetProperty";
            m_HashMap["EREFERENCETYPECHANNELGROUPPROPERTY"] = "eReferenceTypeChannelGroupProperty";
            m_HashMap["EREFERENCETYPECHANNELPROPERTY"] = "eReferenceTypeChannelProperty";
            m_HashMap["EREFERENCETYPECHANNEL"] = "eReferenceTypeChannel";
            m_HashMap["EREFERENCETYPECHANNELLIST"] = "eReferenceTypeChannelList";

            // represented by different parameters so not defined as discrete enumeration
            m_HashMap["ECALCULATIONALL"] = "eCalculationAll";
            // The calculation scope is all or the selection. ECALCULATIONSELECTION returns
            // eCalculationSelection.
            m_HashMap["ECALCULATIONSELECTION"] = "eCalculationSelection";

            // AreaFormulaExportManager.Export()
            m_HashMap["EEXPORTMODESTANDARD"] = "eExportModeStandard";
            // The export modes are standard or crypted. EEXPORTMODECRYPTED returns
            // eExportModeCrypted.
            m_HashMap["EEXPORTMODECRYPTED"] = "eExportModeCrypted";

            // AreaFormulaExecuteManager.Run()
            m_HashMap["ERUNMODESTOPONERROR"] = "eRunModeStopOnError";
            // The run modes stop or continue on error. ERUNMODECONTINUEONERROR returns
            // eRunModeContinueOnError.
            m_HashMap["ERUNMODECONTINUEONERROR"] = "eRunModeContinueOnError";

            // result.common.enum.eDecorationType
            m_HashMap["EVIEWDECORATIONTYPETEXT"] = "eVIEWDecorationTypeText";
            // These values carry VIEW in capitals after the e, as eVIEWDecorationTypeText. The key
            // EVIEWDECORATIONTYPETEXT differs only in the lowercase letters after it.
            m_HashMap["EVIEWDECORATIONTYPEPICTURE"] = "eVIEWDecorationTypePicture";

            // result.common.enum.eYScalingMode
            m_HashMap["EVIEWYSCALINGMODEAUTOMATIC"] = "eVIEWYScalingModeAutomatic";
            // Y scaling in this family is automatic or manual. EVIEWYSCALINGMODEMANUAL returns
            // eVIEWYScalingModeManual.
            m_HashMap["EVIEWYSCALINGMODEMANUAL"] = "eVIEWYScalingModeManual";

            // result.common.enum.eDecorationHorizontalPosition
            m_HashMap["EVIEWDECORATIONPOSHORIZONTALCENTER"] = "eVIEWDecorationPosHorizontalCenter";
            // The horizontal decoration positions are center, left or right.
            // EVIEWDECORATIONPOSHORIZONTALLEFT returns eVIEWDecorationPosHorizontalLeft.
            m_HashMap["EVIEWDECORATIONPOSHORIZONTALLEFT"] = "eVIEWDecorationPosHorizontalLeft";
            m_HashMap["EVIEWDECORATIONPOSHORIZONTALRIGHT"] = "eVIEWDecorationPosHorizontalRight";

            // result.common.enum.eDecorationVerticalPosition
            m_HashMap["EVIEWDECORATIONPOSVERTICALCENTER"] = "eVIEWDecorationPosVerticalCenter";
            // The vertical decoration positions are center, top or bottom.
            // EVIEWDECORATIONPOSVERTICALBOTTOM returns eVIEWDecorationPosVerticalBottom.
            m_HashMap["EVIEWDECORATIONPOSVERTICALTOP"] = "eVIEWDecorationPosVerticalTop";
            m_HashMap["EVIEWDECORATIONPOSVERTICALBOTTOM"] = "eVIEWDecorationPosVerticalBottom";

            // result.common.enum.eLabelMode
            m_HashMap["EVIEWLABELMODECHANNEL"] = "eVIEWLabelModeChannel";
            // The label mode is channel or text. EVIEWLABELMODETEXT returns eVIEWLabelModeText.
            m_HashMap["EVIEWLABELMODETEXT"] = "eVIEWLabelModeText";

            // result.common.enum.eLabelRepetition
            m_HashMap["EVIEWLABELREPETITIONEVERYPOINT"] = "eVIEWLabelRepetitionEveryPoint";
            // This fourth label repetition family adds the VIEW word. EVIEWLABELREPETITIONNTHPOINT
            // is separate from ELABELREPETITIONNTHPOINT.
            m_HashMap["EVIEWLABELREPETITIONNTHPOINT"] = "eVIEWLabelRepetitionNthPoint";
            m_HashMap["EVIEWLABELREPETITIONMAXNPOINTS"] = "eVIEWLabelRepetitionMaxNPoints";
            m_HashMap["EVIEWLABELREPETITIONLENGTH"] = "eVIEWLabelRepetitionLength";

            // result.common.enum.eSubCursorType
            m_HashMap["EVIEWSUBCURSORTYPENORMAL"] = "eVIEWSubCursorTypeNormal";
            // The sub-cursor types are normal, harmonic or sideband. EVIEWSUBCURSORTYPESIDEBAND
            // returns eVIEWSubCursorTypeSideband.
            m_HashMap["EVIEWSUBCURSORTYPEHARMONIC"] = "eVIEWSubCursorTypeHarmonic";
            m_HashMap["EVIEWSUBCURSORTYPESIDEBAND"] = "eVIEWSubCursorTypeSideband";

            // result.common.enum.eRotationDirection
            m_HashMap["EVIEWROTATIONDIRECTIONCOUNTERCLOCKWISE"] = "eVIEWRotationDirectionCounterClockwise";
            // The rotation names repeat the angle direction words under the VIEW prefix.
            // EVIEWROTATIONDIRECTIONCLOCKWISE returns eVIEWRotationDirectionClockwise.
            m_HashMap["EVIEWROTATIONDIRECTIONCLOCKWISE"] = "eVIEWRotationDirectionClockwise";

            // result.common.enum.eShaftRestingPosition
            m_HashMap["EVIEWSHAFTRESTINGPOSITIONCENTER"] = "eVIEWShaftRestingPositionCenter";
            // The resting positions are center, top or bottom. EVIEWSHAFTRESTINGPOSITIONTOP
            // returns eVIEWShaftRestingPositionTop.
            m_HashMap["EVIEWSHAFTRESTINGPOSITIONTOP"] = "eVIEWShaftRestingPositionTop";
            m_HashMap["EVIEWSHAFTRESTINGPOSITIONBOTTOM"] = "eVIEWShaftRestingPositionBottom";

            // result.common.enum.eBearingReference
            m_HashMap["EVIEWBEARINGREFERENCEBEARING"] = "eVIEWBearingReferenceBearing";
            // The bearing reference is the bearing or the shaft center.
            // EVIEWBEARINGREFERENCESHAFTCENTER returns eVIEWBearingReferenceShaftCenter.
            m_HashMap["EVIEWBEARINGREFERENCESHAFTCENTER"] = "eVIEWBearingReferenceShaftCenter";

            // result.common.enum.eBodeAmplitudeScalingType
            m_HashMap["EVIEWAMPLITUDESCALINGTYPELINEAR"] = "eVIEWAmplitudeScalingTypeLinear";
            // The amplitude scaling is linear or logarithmic. EVIEWAMPLITUDESCALINGTYPELOGARITHMIC
            // returns eVIEWAmplitudeScalingTypeLogarithmic.
            m_HashMap["EVIEWAMPLITUDESCALINGTYPELOGARITHMIC"] = "eVIEWAmplitudeScalingTypeLogarithmic";

            // result.common.enum.eBodeSystem
            m_HashMap["EVIEWBODESYSTEMPHASE"] = "eVIEWBodeSystemPhase";
            // The system is phase or amplitude. EVIEWBODESYSTEMAMPLITUDE returns
            // eVIEWBodeSystemAmplitude.
            m_HashMap["EVIEWBODESYSTEMAMPLITUDE"] = "eVIEWBodeSystemAmplitude";

            // result.common.enum.eVideoRendererMode
            m_HashMap["EVIEWVIDEORENDERERMODEAUTO"] = "eVIEWVideoRendererModeAuto";
            // The renderer names keep their inner capitals in the returned value.
            // EVIEWVIDEORENDERERMODEAUTO returns eVIEWVideoRendererModeAuto.
            m_HashMap["EVIEWVIDEORENDERERMODEMEDIAFOUNDATION"] = "eVIEWVideoRendererModeMediaFoundation";
            m_HashMap["EVIEWVIDEORENDERERMODEDIRECTSHOW"] = "eVIEWVideoRendererModeDirectShow";

            // result.common.enum.eScalingAngle
            m_HashMap["EVIEWSCALINGANGLEDIRECTIONCOUNTERCLOCKWISE"] = "eVIEWScalingAngleDirectionCounterClockwise";
            // The angle direction repeats the clockwise pair under a VIEW scaling prefix.
            // EVIEWSCALINGANGLEDIRECTIONCLOCKWISE is its own key.
            m_HashMap["EVIEWSCALINGANGLEDIRECTIONCLOCKWISE"] = "eVIEWScalingAngleDirectionClockwise";

            // result.common.enum.eChannelTableCursor
            m_HashMap["EVIEWCHANNELTABLECURSORNONE"] = "eVIEWChannelTableCursorNone";
            // The two channel table names share no further word: one is CURSORNONE and the other
            // HIGHLIGHTROWS. EVIEWCHANNELTABLEHIGHLIGHTROWS returns
            // eVIEWChannelTableHighlightRows.
            m_HashMap["EVIEWCHANNELTABLEHIGHLIGHTROWS"] = "eVIEWChannelTableHighlightRows";

            // result.common.enum.eCascadeDataStructure
            m_HashMap["EVIEWCASCADEDATASTRUCTUREXYXY"] = "eVIEWCascadeDataStructureXYXY";
            // The cascade structures name column layouts in capitals.
            // EVIEWCASCADEDATASTRUCTUREXYYY returns eVIEWCascadeDataStructureXYYY.
            m_HashMap["EVIEWCASCADEDATASTRUCTUREXYYY"] = "eVIEWCascadeDataStructureXYYY";
            m_HashMap["EVIEWCASCADEDATASTRUCTUREMATRIX"] = "eVIEWCascadeDataStructureMatrix";

            // result.common.enum.eContourDataStructure
            m_HashMap["EVIEWCONTOURDATASTRUCTURETRIPLET"] = "eVIEWContourDataStructureTriplet";
            // The contour structure is triplet or matrix. EVIEWCONTOURDATASTRUCTURETRIPLET returns
            // eVIEWContourDataStructureTriplet.
            m_HashMap["EVIEWCONTOURDATASTRUCTUREMATRIX"] = "eVIEWContourDataStructureMatrix";

            // result.common.enum.eScaling3DStrip
            m_HashMap["ERECTANGLE"] = "eRectangle";
            // ERECTANGLE and EMARKER are short whole keys. EMARKER does not match EMARKERNONE or
            // any other longer EMARKER... key.
            m_HashMap["EMARKER"] = "eMarker";

            // result.common.enum.eMarkerType
            m_HashMap["EVIDEOMARKERCROSS"] = "eVideoMarkerCross";
            // The video markers repeat some marker shape words with a VIDEO prefix.
            // EVIDEOMARKERCIRCLE and EMARKERCIRCLE are separate entries.
            m_HashMap["EVIDEOMARKERPLUS"] = "eVideoMarkerPlus";
            m_HashMap["EVIDEOMARKERSQUARE"] = "eVideoMarkerSquare";
            m_HashMap["EVIDEOMARKERTRIANGLE"] = "eVideoMarkerTriangle";
            m_HashMap["EVIDEOMARKERCIRCLE"] = "eVideoMarkerCircle";

            // result.common.enum.eUpdateMode
            m_HashMap["EUPDATEMODENODE"] = "eUpdateModeNode";
            // The update mode covers the node alone or the node and its children.
            // EUPDATEMODENODEANDCHILDS returns eUpdateModeNodeAndChilds as written.
            m_HashMap["EUPDATEMODENODEANDCHILDS"] = "eUpdateModeNodeAndChilds";

            // result.common.enum.eTaskPanelItemType
            m_HashMap["ETASKPANELITEMGROUP"] = "eTaskPanelItemGroup";
            // The task panel items are a group, a link or text. ETASKPANELITEMLINK returns
            // eTaskPanelItemLink.
            m_HashMap["ETASKPANELITEMLINK"] = "eTaskPanelItemLink";
            m_HashMap["ETASKPANELITEMTEXT"] = "eTaskPanelItemText";

            // result.common.enum.eChnCtrlType
            m_HashMap["ECHNCTRLTYPEFULL"] = "eChnCtrlTypeFull";
            // The control types include a full form without a border. ECHNCTRLTYPEFULLNOBORDER and
            // ECHNCTRLTYPEFULL are two keys.
            m_HashMap["ECHNCTRLTYPEFULLNOBORDER"] = "eChnCtrlTypeFullNoBorder";
            m_HashMap["ECHNCTRLTYPEVIEW"] = "eChnCtrlTypeView";
            m_HashMap["ECHNCTRLTYPEFREETEXT"] = "eChnCtrlTypeFreeText";

            // result.common.enum.eDataTypeChn
            m_HashMap["DATATYPECHNFLOAT64"] = "DataTypeChnFloat64";
            // The channel data types have no leading e. DATATYPECHNSTRING returns
            // DataTypeChnString.
            m_HashMap["DATATYPECHNSTRING"] = "DataTypeChnString";
            m_HashMap["DATATYPECHNDATE"] = "DataTypeChnDate";

            // The tri-state names are true, false or unknown. They are strings in this table, not
            // booleans; ETRISTATETRUE returns the text eTriStateTrue.
            m_HashMap["ETRISTATETRUE"] = "eTriStateTrue";
            m_HashMap["ETRISTATEFALSE"] = "eTriStateFalse";
            m_HashMap["ETRISTATEUNKNOWN"] = "eTriStateUnknown";

            // result.common.enum.eValueBlock
            m_HashMap["EVALUEBLOCKVBARRAY"] = "eValueBlockVbArray";
            // The value-block forms combine DValue with VbArray or SafeArray.
            // EVALUEBLOCKDVALUESAFEARRAY returns eValueBlockDValueSafeArray.
            m_HashMap["EVALUEBLOCKSAFEARRAY"] = "eValueBlockSafeArray";
            m_HashMap["EVALUEBLOCKDVALUEVBARRAY"] = "eValueBlockDValueVbArray";
            m_HashMap["EVALUEBLOCKDVALUESAFEARRAY"] = "eValueBlockDValueSafeArray";

            // result.common.enum.eSortAlpha
            m_HashMap["ESORTALPHAASCENDING"] = "eSortAlphaAscending";
            // The alphabetic sort is ascending or descending. ESORTALPHADESCENDING returns
            // eSortAlphaDescending.
            m_HashMap["ESORTALPHADESCENDING"] = "eSortAlphaDescending";

            // result.common.enum.eDataAreaType
            m_HashMap["EDATAAREATYPEMAIN"] = "eDataAreaTypeMain";
            // The data area types are main, temp or display. EDATAAREATYPETEMP returns
            // eDataAreaTypeTemp.
            m_HashMap["EDATAAREATYPETEMP"] = "eDataAreaTypeTemp";
            m_HashMap["EDATAAREATYPEDISPLAY"] = "eDataAreaTypeDisplay";

            // result.common.enum.eValueBlockValue
            m_HashMap["EVALUEBLOCKVALUEOVERWRITE"] = "eValueBlockValueOverwrite";
            // A value-block write either overwrites or inserts. EVALUEBLOCKVALUEINSERT returns
            // eValueBlockValueInsert.
            m_HashMap["EVALUEBLOCKVALUEINSERT"] = "eValueBlockValueInsert";

            // result.common.enum.eDataTypeAssigChn
            m_HashMap["DATATYPEASSIGCHNFLOAT64"] = "DataTypeAssigChnFloat64";

            // result.common.enum.eBounds
            m_HashMap["BOUNDSOPEN"] = "BoundsOpen";
            // These values start with Bounds and have no e. A lookup of BOUNDSCLOSE returns
            // BoundsClose, and EBOUNDSCLOSE misses.
            m_HashMap["BOUNDSCLOSE"] = "BoundsClose";

            // result.common.enum.eBusType
            m_HashMap["EBUSTYPEUNDEFINED"] = "eBusTypeUndefined";
            // The bus type names end in capital codes. The key EBUSTYPEFLEXRAY is the value
            // eBusTypeFLEXRAY in capitals.
            m_HashMap["EBUSTYPECAN"] = "eBusTypeCAN";
            m_HashMap["EBUSTYPELIN"] = "eBusTypeLIN";
            m_HashMap["EBUSTYPEFLEXRAY"] = "eBusTypeFLEXRAY";

            // result.common.enum.eDbFileIdMode
            m_HashMap["EDBFILEIDMODEDEFAULT"] = "eDbFileIdModeDEFAULT";
            // The value eDbFileIdModeDEFAULT ends in capitals, so upper-casing changes only its
            // earlier letters. The key EDBFILEIDMODEDEFAULT does not clash with the short EDEFAULT
            // key.
            m_HashMap["EDBFILEIDMODEJ1939"] = "eDbFileIdModeJ1939";

            // fileimport.common.enum.eLogFileType
            m_HashMap["ELOGFILETYPENI"] = "eLogFileTypeNI";
            // The log file type names end in capital format codes, some with digits, as
            // eLogFileTypeMDF4. Each key is its value with the lowercase letters raised.
            m_HashMap["ELOGFILETYPEGIN"] = "eLogFileTypeGIN";
            m_HashMap["ELOGFILETYPEVBLF"] = "eLogFileTypeVBLF";
            m_HashMap["ELOGFILETYPEVLOG"] = "eLogFileTypeVLOG";
            m_HashMap["ELOGFILETYPEVASC"] = "eLogFileTypeVASC";
            m_HashMap["ELOGFILETYPEILOG"] = "eLogFileTypeILOG";
            m_HashMap["ELOGFILETYPEPCAN"] = "eLogFileTypePCAN";
            m_HashMap["ELOGFILETYPETDMS"] = "eLogFileTypeTDMS";
            m_HashMap["ELOGFILETYPEKLOG"] = "eLogFileTypeKLOG";
            m_HashMap["ELOGFILETYPEIOS"] = "eLogFileTypeIOS";
            m_HashMap["ELOGFILETYPESIE"] = "eLogFileTypeSIE";
            m_HashMap["ELOGFILETYPEMDF4"] = "eLogFileTypeMDF4";
            m_HashMap["ELOGFILETYPETELEMACO"] = "eLogFileTypeTELEMACO";
            m_HashMap["ELOGFILETYPEKASC"] = "eLogFileTypeKASC";
            m_HashMap["ELOGFILETYPEHEAD"] = "eLogFileTypeHEAD";
            m_HashMap["ELOGFILETYPEHYDAC"] = "eLogFileTypeHYDAC";
            m_HashMap["ELOGFILETYPEIXXAT"] = "eLogFileTypeIXXAT";
            m_HashMap["ELOGFILETYPEADTF"] = "eLogFileTypeADTF";

            // result.common.enum.eFreeTextIconType
            m_HashMap["EFREETEXTICONTYPEEMPTY"] = "eFreeTextIconTypeEmpty";
            // The free-text icon types name a data source. EFREETEXTICONTYPETEXTLIST returns
            // eFreeTextIconTypeTextlist, with a lowercase l.
            m_HashMap["EFREETEXTICONTYPECONSTANT"] = "eFreeTextIconTypeConstant";
            m_HashMap["EFREETEXTICONTYPETEXTLIST"] = "eFreeTextIconTypeTextlist";
            m_HashMap["EFREETEXTICONTYPEEXPRESSION"] = "eFreeTextIconTypeExpression";
            m_HashMap["EFREETEXTICONTYPEVARIABLE"] = "eFreeTextIconTypeVariable";
            m_HashMap["EFREETEXTICONTYPEROOTPROPERTY"] = "eFreeTextIconTypeRootProperty";
            m_HashMap["EFREETEXTICONTYPEGROUPPROPERTY"] = "eFreeTextIconTypeGroupProperty";
            m_HashMap["EFREETEXTICONTYPECHANNELPROPERTY"] = "eFreeTextIconTypeChannelProperty";
            m_HashMap["EFREETEXTICONTYPECHANNELS"] = "eFreeTextIconTypeChannels";
            m_HashMap["EFREETEXTICONTYPEVALUE"] = "eFreeTextIconTypeValue";

            // result.common.enum.eDataTypeDocument
            m_HashMap["DATATYPEDOCUMENTINT32"] = "DataTypeDocumentInt32";
            // The document data types have no leading e. DATATYPEDOCUMENTFLOAT64 returns
            // DataTypeDocumentFloat64.
            m_HashMap["DATATYPEDOCUMENTFLOAT64"] = "DataTypeDocumentFloat64";
            m_HashMap["DATATYPEDOCUMENTSTRING"] = "DataTypeDocumentString";
            m_HashMap["DATATYPEDOCUMENTDATE"] = "DataTypeDocumentDate";

            // result.common.enum.eDocumentType
            m_HashMap["EDOCUMENTTYPEAUTO"] = "eDocumentTypeAuto";
            // The document type names end in a format word. EDOCUMENTTYPEAUTO returns
            // eDocumentTypeAuto.
            m_HashMap["EDOCUMENTTYPEXMP"] = "eDocumentTypeXmp";
            m_HashMap["EDOCUMENTTYPEWORD"] = "eDocumentTypeWord";
            m_HashMap["EDOCUMENTTYPEEXCEL"] = "eDocumentTypeExcel";
            m_HashMap["EDOCUMENTTYPEPOWERPOINT"] = "eDocumentTypePowerPoint";

            // result.common.enum.eResetIndex
            m_HashMap["ERESETINDEXCONFIG"] = "eResetIndexConfig";
            // ERESETINDEX is a prefix of ERESETINDEXCONFIG, but the Hashtable treats them as two
            // unrelated keys with their own values.
            m_HashMap["ERESETINDEX"] = "eResetIndex";

            // result.common.enum.IExcelWorkbook.eSearchStyle
            m_HashMap["EEXCELSEARCHEQUALS"] = "eExcelSearchEquals";
            // The search names mix match styles and search directions. EEXCELSEARCHBYCOLUMNS
            // returns its value with the inner capitals restored.
            m_HashMap["EEXCELSEARCHSTARTSWITH"] = "eExcelSearchStartsWith";
            m_HashMap["EEXCELSEARCHCONTAINS"] = "eExcelSearchContains";
            m_HashMap["EEXCELSEARCHBYROWS"] = "eExcelSearchByRows";
            m_HashMap["EEXCELSEARCHBYCOLUMNS"] = "eExcelSearchByColumns";

            // result.common.enum.IExcelRange.eHorizontalAlignment
            m_HashMap["EEXCELHALIGNGENERAL"] = "eExcelHAlignGeneral";
            // The horizontal alignments use the HALIGN word. EEXCELHALIGNCENTERCONTINUOUS and
            // EEXCELHALIGNCENTER are separate keys.
            m_HashMap["EEXCELHALIGNLEFT"] = "eExcelHAlignLeft";
            m_HashMap["EEXCELHALIGNCENTER"] = "eExcelHAlignCenter";
            m_HashMap["EEXCELHALIGNCENTERCONTINUOUS"] = "eExcelHAlignCenterContinuous";
            m_HashMap["EEXCELHALIGNRIGHT"] = "eExcelHAlignRight";
            m_HashMap["EEXCELHALIGNFILL"] = "eExcelHAlignFill";
            m_HashMap["EEXCELHALIGNDISTRIBUTED"] = "eExcelHAlignDistributed";
            m_HashMap["EEXCELHALIGNJUSTIFY"] = "eExcelHAlignJustify";

            // result.common.enum.IExcelRange.eVerticalAlignment
            m_HashMap["EEXCELVALIGNTOP"] = "eExcelVAlignTop";
            // The vertical alignments use VALIGN, so EEXCELVALIGNCENTER and EEXCELHALIGNCENTER do
            // not collide.
            m_HashMap["EEXCELVALIGNCENTER"] = "eExcelVAlignCenter";
            m_HashMap["EEXCELVALIGNBOTTOM"] = "eExcelVAlignBottom";
            m_HashMap["EEXCELVALIGNDISTRIBUTED"] = "eExcelVAlignDistributed";
            m_HashMap["EEXCELVALIGNJUSTIFY"] = "eExcelVAlignJustify";

            // online.qis.common.enum.ePortalStructureDisplay
            m_HashMap["EPORTALSTRUCTUREDISPLAYNORMAL"] = "ePortalStructureDisplayNormal";
            // The portal display names are normal or pinned elements.
            // EPORTALSTRUCTUREDISPLAYPINNEDELEMENTS returns ePortalStructureDisplayPinnedElements.
            m_HashMap["EPORTALSTRUCTUREDISPLAYPINNEDELEMENTS"] = "ePortalStructureDisplayPinnedElements";

            // Init has no path that returns false. The indexer assignments above either succeed or
            // throw, so true only marks that all of them ran, and the constructor discards it.
            return true;
        }
    }
}
