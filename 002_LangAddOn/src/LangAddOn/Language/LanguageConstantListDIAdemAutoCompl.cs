/*
 * Fills a table that maps the uppercase form of each DIAdem constant name to its stored mixed-case
 * spelling, for example KEYCODE_TAB to KeyCode_TAB. The constructor passes fixed list names, an
 * IntelliHelper style and a display label to LanguageIdentifierList, then creates m_HashMap and
 * calls Init, which writes all 314 entries in one pass. m_HashMap is not declared in this class,
 * so it comes from LanguageIdentifierList or a type above it, and any reading of the table happens
 * there. The order of calls matters: the table must exist before Init runs, because Init only
 * writes into it and never creates it.
 */
using System.Collections;
using System.Drawing.Design;

using ActiproSoftware.SyntaxEditor.Addons.DotNet;

using LangAddOn.Language;


namespace LangAddOn.Language
{
	/// <summary>
	/// Constant list for auto-completion. Apart from the constructor and Init it has no members of
	/// its own, so its whole content is the fixed set of entries Init writes. Each new instance
	/// builds its own table from scratch, and nothing here adds, removes or changes entries after
	/// construction.
	/// </summary>
	public class LanguageConstantListDIAdemAutoCompl : LanguageIdentifierList
	{
		/// <summary>
		/// The two equal strings, the DDGlobalConstant style and the label go to the base
		/// constructor, which runs before the body below. The body then assigns m_HashMap, so
		/// whatever value the base constructor left in that field is overwritten by the new, empty
		/// table.
		/// </summary>
		public LanguageConstantListDIAdemAutoCompl() : base("DIAdemConstantAutoComp", "DIAdemConstantAutoComp", IntelliHelper.eStyle.DDGlobalConstant, "DIAdem Constant")
		{
			// The initial capacity of 314 equals the number of entries Init adds: 109 key codes,
			// 36 system colors, 4 drop effects, 13 text file attributes, 11 older text file
			// constants, 38 statistics names and 103 ECU names. Hashtable grows by itself, so
			// adding entries beyond that still works and only costs a resize. Keeping the number
			// in step with the entry count avoids that resize.
			m_HashMap = new System.Collections.Hashtable(314);
			// Must come after the table is created, since every line of Init indexes into
			// m_HashMap and would fail on a null field. Its return value, which is always true, is
			// ignored here.
			Init();
		}

		//*** $region Helper function ***

        private bool Init()
        {
			//Key Code Constants
			m_HashMap["KEYCODE_BACK"]="KeyCode_BACK";
			// Each entry uses the Hashtable indexer setter, which adds a missing key or replaces
			// an existing one without throwing. A repeated key therefore keeps the later value
			// with no error. In each entry the key is the value written in uppercase: KeyCode_TAB
			// gives KEYCODE_TAB. A word looked up by its uppercase form therefore yields the exact
			// casing stored on the right.
			m_HashMap["KEYCODE_TAB"]="KeyCode_TAB";
			m_HashMap["KEYCODE_RETURN"]="KeyCode_RETURN";
			m_HashMap["KEYCODE_PAUSE"]="KeyCode_PAUSE";
			m_HashMap["KEYCODE_CAPITAL"]="KeyCode_CAPITAL";
			m_HashMap["KEYCODE_SPACE"]="KeyCode_SPACE";
			m_HashMap["KEYCODE_PRIOR"]="KeyCode_PRIOR";
			m_HashMap["KEYCODE_NEXT"]="KeyCode_NEXT";
			m_HashMap["KEYCODE_END"]="KeyCode_END";
			m_HashMap["KEYCODE_HOME"]="KeyCode_HOME";
			m_HashMap["KEYCODE_LEFT"]="KeyCode_LEFT";
			m_HashMap["KEYCODE_UP"]="KeyCode_UP";
			m_HashMap["KEYCODE_RIGHT"]="KeyCode_RIGHT";
			m_HashMap["KEYCODE_DOWN"]="KeyCode_DOWN";
			m_HashMap["KEYCODE_PRINT"]="KeyCode_PRINT";
			m_HashMap["KEYCODE_INSERT"]="KeyCode_INSERT";
			m_HashMap["KEYCODE_DELETE"]="KeyCode_DELETE";
			m_HashMap["KEYCODE_HELP"]="KeyCode_HELP";
			// Digit and letter keys store a mixed-case suffix in the value (KeyCode_0Key,
			// KeyCode_AKey), unlike the all-caps suffixes around them such as KeyCode_TAB. The
			// uppercase key hides that difference, so only the value decides which spelling the
			// table holds.
			m_HashMap["KEYCODE_0KEY"]="KeyCode_0Key";
			m_HashMap["KEYCODE_1KEY"]="KeyCode_1Key";
			m_HashMap["KEYCODE_2KEY"]="KeyCode_2Key";
			m_HashMap["KEYCODE_3KEY"]="KeyCode_3Key";
			m_HashMap["KEYCODE_4KEY"]="KeyCode_4Key";
			m_HashMap["KEYCODE_5KEY"]="KeyCode_5Key";
			m_HashMap["KEYCODE_6KEY"]="KeyCode_6Key";
			m_HashMap["KEYCODE_7KEY"]="KeyCode_7Key";
			m_HashMap["KEYCODE_8KEY"]="KeyCode_8Key";
			m_HashMap["KEYCODE_9KEY"]="KeyCode_9Key";
			m_HashMap["KEYCODE_AKEY"]="KeyCode_AKey";
			m_HashMap["KEYCODE_BKEY"]="KeyCode_BKey";
			m_HashMap["KEYCODE_CKEY"]="KeyCode_CKey";
			m_HashMap["KEYCODE_DKEY"]="KeyCode_DKey";
			m_HashMap["KEYCODE_EKEY"]="KeyCode_EKey";
			m_HashMap["KEYCODE_FKEY"]="KeyCode_FKey";
			m_HashMap["KEYCODE_GKEY"]="KeyCode_GKey";
			m_HashMap["KEYCODE_HKEY"]="KeyCode_HKey";
			m_HashMap["KEYCODE_IKEY"]="KeyCode_IKey";
			m_HashMap["KEYCODE_JKEY"]="KeyCode_JKey";
			m_HashMap["KEYCODE_KKEY"]="KeyCode_KKey";
			m_HashMap["KEYCODE_LKEY"]="KeyCode_LKey";
			m_HashMap["KEYCODE_MKEY"]="KeyCode_MKey";
			m_HashMap["KEYCODE_NKEY"]="KeyCode_NKey";
			m_HashMap["KEYCODE_OKEY"]="KeyCode_OKey";
			m_HashMap["KEYCODE_PKEY"]="KeyCode_PKey";
			m_HashMap["KEYCODE_QKEY"]="KeyCode_QKey";
			m_HashMap["KEYCODE_RKEY"]="KeyCode_RKey";
			m_HashMap["KEYCODE_SKEY"]="KeyCode_SKey";
			m_HashMap["KEYCODE_TKEY"]="KeyCode_TKey";
			m_HashMap["KEYCODE_UKEY"]="KeyCode_UKey";
			m_HashMap["KEYCODE_VKEY"]="KeyCode_VKey";
			m_HashMap["KEYCODE_WKEY"]="KeyCode_WKey";
			m_HashMap["KEYCODE_XKEY"]="KeyCode_XKey";
			m_HashMap["KEYCODE_YKEY"]="KeyCode_YKey";
			m_HashMap["KEYCODE_ZKEY"]="KeyCode_ZKey";
			m_HashMap["KEYCODE_LWIN"]="KeyCode_LWIN";
			m_HashMap["KEYCODE_RWIN"]="KeyCode_RWIN";
			m_HashMap["KEYCODE_SLEEP"]="KeyCode_SLEEP";
			m_HashMap["KEYCODE_NUMPAD0"]="KeyCode_NUMPAD0";
			m_HashMap["KEYCODE_NUMPAD1"]="KeyCode_NUMPAD1";
			m_HashMap["KEYCODE_NUMPAD2"]="KeyCode_NUMPAD2";
			m_HashMap["KEYCODE_NUMPAD3"]="KeyCode_NUMPAD3";
			m_HashMap["KEYCODE_NUMPAD4"]="KeyCode_NUMPAD4";
			m_HashMap["KEYCODE_NUMPAD5"]="KeyCode_NUMPAD5";
			m_HashMap["KEYCODE_NUMPAD6"]="KeyCode_NUMPAD6";
			m_HashMap["KEYCODE_NUMPAD7"]="KeyCode_NUMPAD7";
			m_HashMap["KEYCODE_NUMPAD8"]="KeyCode_NUMPAD8";
			m_HashMap["KEYCODE_NUMPAD9"]="KeyCode_NUMPAD9";
			m_HashMap["KEYCODE_MULTIPLY"]="KeyCode_MULTIPLY";
			m_HashMap["KEYCODE_ADD"]="KeyCode_ADD";
			m_HashMap["KEYCODE_SEPARATOR"]="KeyCode_SEPARATOR";
			m_HashMap["KEYCODE_SUBTRACT"]="KeyCode_SUBTRACT";
			m_HashMap["KEYCODE_DECIMAL"]="KeyCode_DECIMAL";
			m_HashMap["KEYCODE_DIVIDE"]="KeyCode_DIVIDE";
			// F1 to F24 are 24 separate entries. Like all others, they are written out one by one
			// and not generated in a loop, so each name must be added or removed by hand.
			m_HashMap["KEYCODE_F1"]="KeyCode_F1";
			m_HashMap["KEYCODE_F2"]="KeyCode_F2";
			m_HashMap["KEYCODE_F3"]="KeyCode_F3";
			m_HashMap["KEYCODE_F4"]="KeyCode_F4";
			m_HashMap["KEYCODE_F5"]="KeyCode_F5";
			m_HashMap["KEYCODE_F6"]="KeyCode_F6";
			m_HashMap["KEYCODE_F7"]="KeyCode_F7";
			m_HashMap["KEYCODE_F8"]="KeyCode_F8";
			m_HashMap["KEYCODE_F9"]="KeyCode_F9";
			m_HashMap["KEYCODE_F10"]="KeyCode_F10";
			m_HashMap["KEYCODE_F11"]="KeyCode_F11";
			m_HashMap["KEYCODE_F12"]="KeyCode_F12";
			m_HashMap["KEYCODE_F13"]="KeyCode_F13";
			m_HashMap["KEYCODE_F14"]="KeyCode_F14";
			m_HashMap["KEYCODE_F15"]="KeyCode_F15";
			m_HashMap["KEYCODE_F16"]="KeyCode_F16";
			m_HashMap["KEYCODE_F17"]="KeyCode_F17";
			m_HashMap["KEYCODE_F18"]="KeyCode_F18";
			m_HashMap["KEYCODE_F19"]="KeyCode_F19";
			m_HashMap["KEYCODE_F20"]="KeyCode_F20";
			m_HashMap["KEYCODE_F21"]="KeyCode_F21";
			m_HashMap["KEYCODE_F22"]="KeyCode_F22";
			m_HashMap["KEYCODE_F23"]="KeyCode_F23";
			m_HashMap["KEYCODE_F24"]="KeyCode_F24";
			m_HashMap["KEYCODE_NUMLOCK"]="KeyCode_NUMLOCK";
			m_HashMap["KEYCODE_SCROLL"]="KeyCode_SCROLL";
			m_HashMap["KEYCODE_PLUS"]="KeyCode_PLUS";
			m_HashMap["KEYCODE_MINUS"]="KeyCode_MINUS";
			m_HashMap["KEYCODE_HASH"]="KeyCode_HASH";
			m_HashMap["KEYCODE_VOLUME_MUTE"]="KeyCode_VOLUME_MUTE";
			m_HashMap["KEYCODE_VOLUME_DOWN"]="KeyCode_VOLUME_DOWN";
			m_HashMap["KEYCODE_VOLUME_UP"]="KeyCode_VOLUME_UP";
			m_HashMap["KEYCODE_MEDIA_NEXT_TRACK"]="KeyCode_MEDIA_NEXT_TRACK";
			m_HashMap["KEYCODE_MEDIA_PREV_TRACK"]="KeyCode_MEDIA_PREV_TRACK";
			m_HashMap["KEYCODE_MEDIA_STOP"]="KeyCode_MEDIA_STOP";
			// Last of the 109 key code entries. The volume and media keys keep underscores inside
			// the name, and their keys match the values exactly because those values are already
			// uppercase after the prefix.
			m_HashMap["KEYCODE_MEDIA_PLAY_PAUSE"]="KeyCode_MEDIA_PLAY_PAUSE";
			//Predefined System Colors
			m_HashMap["SYSCOLOR_3DDKSHADOW"]="SysColor_3DDKShadow";
			// Both the HIGHLIGHT and HILIGHT spellings appear as separate keys (3DHIGHLIGHT and
			// 3DHILIGHT, BTNHIGHLIGHT and BTNHILIGHT). Each spelling therefore resolves on its
			// own, and neither entry replaces the other.
			m_HashMap["SYSCOLOR_3DFACE"]="SysColor_3DFace";
			m_HashMap["SYSCOLOR_3DHIGHLIGHT"]="SysColor_3DHighlight";
			m_HashMap["SYSCOLOR_3DHILIGHT"]="SysColor_3DHilight";
			m_HashMap["SYSCOLOR_3DLIGHT"]="SysColor_3DLight";
			m_HashMap["SYSCOLOR_3DSHADOW"]="SysColor_3DShadow";
			m_HashMap["SYSCOLOR_ACTIVEBORDER"]="SysColor_ActiveBorder";
			m_HashMap["SYSCOLOR_ACTIVECAPTION"]="SysColor_ActiveCaption";
			m_HashMap["SYSCOLOR_APPWORKSPACE"]="SysColor_AppWorkSpace";
			m_HashMap["SYSCOLOR_BACKGROUND"]="SysColor_Background";
			m_HashMap["SYSCOLOR_BTNFACE"]="SysColor_BtnFace";
			m_HashMap["SYSCOLOR_BTNHIGHLIGHT"]="SysColor_BtnHighlight";
			m_HashMap["SYSCOLOR_BTNHILIGHT"]="SysColor_BtnHilight";
			m_HashMap["SYSCOLOR_BTNSHADOW"]="SysColor_BtnShadow";
			m_HashMap["SYSCOLOR_BTNTEXT"]="SysColor_BtnText";
			m_HashMap["SYSCOLOR_CAPTIONTEXT"]="SysColor_CaptionText";
			m_HashMap["SYSCOLOR_DESKTOP"]="SysColor_Desktop";
			m_HashMap["SYSCOLOR_GRADIENTACTIVECAPTION"]="SysColor_GradientActiveCaption";
			m_HashMap["SYSCOLOR_GRADIENTINACTIVECAPTION"]="SysColor_GradientInactiveCaption";
			m_HashMap["SYSCOLOR_GRAYTEXT"]="SysColor_GrayText";
			m_HashMap["SYSCOLOR_HIGHLIGHT"]="SysColor_Highlight";
			m_HashMap["SYSCOLOR_HIGHLIGHTTEXT"]="SysColor_HighlightText";
			m_HashMap["SYSCOLOR_HOTLIGHT"]="SysColor_HotLight";
			m_HashMap["SYSCOLOR_INACTIVEBORDER"]="SysColor_InactiveBorder";
			m_HashMap["SYSCOLOR_INACTIVECAPTION"]="SysColor_InactiveCaption";
			m_HashMap["SYSCOLOR_INACTIVECAPTIONTEXT"]="SysColor_InactiveCaptionText";
			m_HashMap["SYSCOLOR_INFOBK"]="SysColor_InfoBk";
			m_HashMap["SYSCOLOR_INFOTEXT"]="SysColor_InfoText";
			m_HashMap["SYSCOLOR_MENU"]="SysColor_Menu";
			m_HashMap["SYSCOLOR_MENUHILIGHT"]="SysColor_MenuHilight";
			m_HashMap["SYSCOLOR_MENUBAR"]="SysColor_MenuBar";
			m_HashMap["SYSCOLOR_MENUTEXT"]="SysColor_MenuText";
			m_HashMap["SYSCOLOR_SCROLLBAR"]="SysColor_Scrollbar";
			m_HashMap["SYSCOLOR_WINDOW"]="SysColor_Window";
			m_HashMap["SYSCOLOR_WINDOWFRAME"]="SysColor_WindowFrame";
			// Last of the 36 system color entries. Their values use mixed case after the SysColor_
			// prefix, for example SysColor_WindowText under the key SYSCOLOR_WINDOWTEXT.
			m_HashMap["SYSCOLOR_WINDOWTEXT"]="SysColor_WindowText";
			//Drop effects
			m_HashMap["EDROPEFFECTNONE"]="eDropEffectNone";
			// Four drop effect names. The last one, eDropEffectDIAdemDefault, has capitals inside
			// the value that the key SYSCOLOR-style uppercasing flattens to
			// EDROPEFFECTDIADEMDEFAULT.
			m_HashMap["EDROPEFFECTCOPY"]="eDropEffectCopy";
			m_HashMap["EDROPEFFECTMOVE"]="eDropEffectMove";
			m_HashMap["EDROPEFFECTDIADEMDEFAULT"]="eDropEffectDIAdemDefault";
			//Textfile
			m_HashMap["ETEXTFILEATTRIBUTECREATE"]="eTextFileAttributeCreate";
			// Text file attribute names keep their exact value casing, such as
			// eTextFileAttributeANSI and eTextFileAttributenoAutoClose. A match through the
			// uppercase key returns these spellings unchanged, so editing a value changes the
			// stored spelling but not the key it is found under.
			m_HashMap["ETEXTFILEATTRIBUTEREAD"]="eTextFileAttributeRead";
			m_HashMap["ETEXTFILEATTRIBUTEWRITE"]="eTextFileAttributeWrite";
			m_HashMap["ETEXTFILEATTRIBUTEANSI"]="eTextFileAttributeANSI";
			m_HashMap["ETEXTFILEATTRIBUTEUNICODE"]="eTextFileAttributeUNICODE";
			m_HashMap["ETEXTFILEATTRIBUTEUTF8"]="eTextFileAttributeUTF8";
			m_HashMap["ETEXTFILEATTRIBUTEWRITEBUFFER"]="eTextFileAttributeWriteBuffer";
			m_HashMap["ETEXTFILEATTRIBUTEEXCLUSIVE"]="eTextFileAttributeExclusive";
			m_HashMap["ETEXTFILEATTRIBUTEDENYWRITE"]="eTextFileAttributeDenyWrite";
			m_HashMap["ETEXTFILEATTRIBUTEDENYREAD"]="eTextFileAttributeDenyRead";
			m_HashMap["ETEXTFILEATTRIBUTEDENYNONE"]="eTextFileAttributeDenyNone";
			m_HashMap["ETEXTFILEATTRIBUTENOAUTOCLOSE"]="eTextFileAttributenoAutoClose";
			m_HashMap["ETEXTFILEATTRIBUTELOGDIADEMMSG"]="eTextFileAttributeLogDIAdemMsg";
			// Old textfile constants
			m_HashMap["TFCREATE"]="tfCreate";
			// Eleven tf names sit beside the thirteen eTextFileAttribute names above. UTF8 and
			// WriteBuffer have no tf entry. Each form is its own key, so changing or removing one
			// leaves the other in place.
			m_HashMap["TFREAD"]="tfRead";
			m_HashMap["TFWRITE"]="tfWrite";
			m_HashMap["TFANSI"]="tfANSI";
			m_HashMap["TFUNICODE"]="tfUNICODE";
			m_HashMap["TFEXCLUSIVE"]="tfExclusive";
			m_HashMap["TFDENYWRITE"]="tfDenyWrite";
			m_HashMap["TFDENYREAD"]="tfDenyRead";
			m_HashMap["TFDENYNONE"]="tfDenyNone";
			m_HashMap["TFNOAUTOCLOSE"]="tfnoAutoClose";
			m_HashMap["TFLOGDIADEMMSG"]="tfLogDIAdemMsg";
			//eStatsIndex
			m_HashMap["ESTATSINDEX"]="eStatsIndex";
			// Statistics names come as 30 single statistics, then ESTATSALL, then seven
			// ESTATSGROUP keys. The table stores all 38 alike and keeps no record of which names
			// form a group.
			m_HashMap["ESTATSSUM"]="eStatsSum";
			m_HashMap["ESTATSSUMOFSQUARES"]="eStatsSumOfSquares";
			m_HashMap["ESTATSMINIMUM"]="eStatsMinimum";
			m_HashMap["ESTATSMAXIMUM"]="eStatsMaximum";
			m_HashMap["ESTATSARITHMETICMEAN"]="eStatsArithmeticMean";
			m_HashMap["ESTATSSQUAREMEAN"]="eStatsSquareMean";
			m_HashMap["ESTATSGEOMETRICMEAN"]="eStatsGeometricMean";
			m_HashMap["ESTATSHARMONICMEAN"]="eStatsHarmonicMean";
			m_HashMap["ESTATSLOWERQUARTILE"]="eStatsLowerQuartile";
			m_HashMap["ESTATSMEDIAN"]="eStatsMedian";
			m_HashMap["ESTATSUPPERQUARTILE"]="eStatsUpperQuartile";
			m_HashMap["ESTATSRANGE"]="eStatsRange";
			m_HashMap["ESTATSSTANDARDDEVIATION"]="eStatsStandardDeviation";
			m_HashMap["ESTATSVARIANCE"]="eStatsVariance";
			m_HashMap["ESTATSVARIATIONCOEFFICIENT"]="eStatsVariationCoefficient";
			m_HashMap["ESTATSQUARTILEDISTANCE"]="eStatsQuartileDistance";
			m_HashMap["ESTATSRELATIVEVARIATIONCOEFFICIENT"]="eStatsRelativeVariationCoefficient";
			m_HashMap["ESTATSAVERAGEABSOLUTEDEVIATIONFROMMEAN"]="eStatsAverageAbsoluteDeviationFromMean";
			m_HashMap["ESTATSAVERAGEABSOLUTEDEVIATIONFROMMEDIAN"]="eStatsAverageAbsoluteDeviationFromMedian";
			m_HashMap["ESTATSSKEWNESS"]="eStatsSkewness";
			m_HashMap["ESTATSKURTOSIS"]="eStatsKurtosis";
			m_HashMap["ESTATSSTANDARDERROR"]="eStatsStandardError";
			m_HashMap["ESTATSEXCESSKURTOSIS"]="eStatsExcessKurtosis";
			m_HashMap["ESTATSTHREESIGMA"]="eStatsThreeSigma";
			m_HashMap["ESTATSSIXSIGMA"]="eStatsSixSigma";
			m_HashMap["ESTATSNORMDIST"]="eStatsNormDist";
			m_HashMap["ESTATS0025QUANTILE"]="eStats0025Quantile";
			m_HashMap["ESTATS0975QUANTILE"]="eStats0975Quantile";
			m_HashMap["ESTATSNORMDISTB"]="eStatsNormDistB";
			m_HashMap["ESTATSALL"]="eStatsAll";
			m_HashMap["ESTATSGROUPSUMS"]="eStatsGroupSums";
			m_HashMap["ESTATSGROUPEXTREMEVALUES"]="eStatsGroupExtremeValues";
			m_HashMap["ESTATSGROUPMEANVALUES"]="eStatsGroupMeanValues";
			m_HashMap["ESTATSGROUPQUANTILES"]="eStatsGroupQuantiles";
			m_HashMap["ESTATSGROUPAVERAGEABSDEVIATION"]="eStatsGroupAverageAbsDeviation";
			m_HashMap["ESTATSGROUPFORM"]="eStatsGroupForm";
			// Last statistics entry. After it, nothing separates the ECU block from this one
			// except the key prefix.
			m_HashMap["ESTATSGROUPDISPERSION"]="eStatsGroupDispersion";
			// eECU constants
			m_HashMap["EECUAXISX"]="eECUAxisX";
			// ECU names start with axes, then communication layers and protocols, then name lists
			// (eECUNames...), and from eECUPropertyGenVersionMajor on, properties. A Hashtable
			// keeps no insertion order, so this sequence does not survive into the table, and
			// enumeration returns the 314 entries in an order of its own.
			m_HashMap["EECUAXISY"]="eECUAxisY";
			m_HashMap["EECUCOMMUNICATIONLAYERNIXNET"]="eECUCommunicationLayerNIXNET";
			m_HashMap["EECUCOMMUNICATIONLAYERNICAN"]="eECUCommunicationLayerNICAN";
			m_HashMap["EECUCOMMUNICATIONLAYERTCP"]="eECUCommunicationLayerTCP";
			m_HashMap["EECUCOMMUNICATIONLAYERUDP"]="eECUCommunicationLayerUDP";
			m_HashMap["EECUCOMMUNICATIONLAYERVECTORCAN"]="eECUCommunicationLayerVectorCAN";
			m_HashMap["EECUCOMMUNICATIONPROTOCOLCCP"]="eECUCommunicationProtocolCCP";
			m_HashMap["EECUCOMMUNICATIONPROTOCOLXCP"]="eECUCommunicationProtocolXCP";
			m_HashMap["EECUNAMESECUS"]="eECUNamesECUs";
			m_HashMap["EECUNAMESMEASUREMENTS"]="eECUNamesMeasurements";
			m_HashMap["EECUNAMESCHARACTERISTICS"]="eECUNamesCharacteristics";
			m_HashMap["EECUNAMESEVENTCHANNELS"]="eECUNamesEventChannels";
			m_HashMap["EECUNAMESDEFINEDPAGES"]="eECUNamesDefinedPages";
			m_HashMap["EECUNAMESGROUPS"]="eECUNamesGroups";
			m_HashMap["EECUNAMESSUBGROUPS"]="eECUNamesSubGroups";
			m_HashMap["EECUNAMESGROUPMEASUREMENTS"]="eECUNamesGroupMeasurements";
			m_HashMap["EECUNAMESGROUPCHARACTERISTICS"]="eECUNamesGroupCharacteristics";
			// Property names are grouped by the part after eECUProperty: GenVersion, ECU, Meas and
			// Char, then connection, PGM, CRC and OptCmd entries. Some names differ only in that
			// part, such as EECUPROPERTYECUDTOID and EECUPROPERTYDTOID, and they stay distinct
			// keys with separate values.
			m_HashMap["EECUPROPERTYGENVERSIONMAJOR"]="eECUPropertyGenVersionMajor";
			m_HashMap["EECUPROPERTYGENVERSIONMINOR"]="eECUPropertyGenVersionMinor";
			m_HashMap["EECUPROPERTYGENVERSIONUPDATE"]="eECUPropertyGenVersionUpdate";
			m_HashMap["EECUPROPERTYGENVERSIONBUILD"]="eECUPropertyGenVersionBuild";
			m_HashMap["EECUPROPERTYGENVERSIONCOMMENT"]="eECUPropertyGenVersionComment";
			m_HashMap["EECUPROPERTYDBFILENAME"]="eECUPropertyDBFilename";
			m_HashMap["EECUPROPERTYECUDTOID"]="eECUPropertyECUDTOID";
			m_HashMap["EECUPROPERTYECUCROID"]="eECUPropertyECUCROID";
			m_HashMap["EECUPROPERTYECUINTERFACE"]="eECUPropertyECUInterface";
			m_HashMap["EECUPROPERTYECUBAUDRATE"]="eECUPropertyECUBaudRate";
			m_HashMap["EECUPROPERTYECUSTATIONADDRESS"]="eECUPropertyECUStationAddress";
			m_HashMap["EECUPROPERTYECUBYTEORDER"]="eECUPropertyECUByteOrder";
			m_HashMap["EECUPROPERTYECUSEEDKEYCAL"]="eECUPropertyECUSeedKeyCal";
			m_HashMap["EECUPROPERTYECUSEEDKEYDAQ"]="eECUPropertyECUSeedKeyDAQ";
			m_HashMap["EECUPROPERTYECUSEEDKEYPROG"]="eECUPropertyECUSeedKeyProg";
			m_HashMap["EECUPROPERTYECUCHECKSUM"]="eECUPropertyECUChecksum";
			m_HashMap["EECUPROPERTYECUNAME"]="eECUPropertyECUName";
			m_HashMap["EECUPROPERTYECUMASTERID"]="eECUPropertyECUMasterID";
			m_HashMap["EECUPROPERTYECUIDDATATYPE"]="eECUPropertyECUIDDataType";
			m_HashMap["EECUPROPERTYECUIDLENGTH"]="eECUPropertyECUIDLength";
			m_HashMap["EECUPROPERTYECUID"]="eECUPropertyECUID";
			m_HashMap["EECUPROPERTYECUSINGLEBYTEDAQLISTS"]="eECUPropertyECUSingleByteDAQLists";
			m_HashMap["EECUPROPERTYECUTIMINGFACTOR"]="eECUPropertyECUTimingFactor";
			m_HashMap["EECUPROPERTYECUCMDBYTEORDER"]="eECUPropertyECUCmdByteOrder";
			m_HashMap["EECUPROPERTYECUSEEDKEYXCP"]="eECUPropertyECUSeedKeyXCP";
			m_HashMap["EECUPROPERTYECUDAQLISTNUMBERS"]="eECUPropertyECUDAQListNumbers";
			// Mixed-case abbreviations inside a value, as in eECUPropertyECUSeedChkDllPath, are
			// kept only in the value. The key reduces them to EECUPROPERTYECUSEEDCHKDLLPATH, so
			// two values that differ only in case would collide on one key and the later one would
			// win.
			m_HashMap["EECUPROPERTYECUSEEDCHKDLLPATH"]="eECUPropertyECUSeedChkDllPath";
			m_HashMap["EECUPROPERTYMEASADDRESS"]="eECUPropertyMeasAddress";
			m_HashMap["EECUPROPERTYMEASEXTENSION"]="eECUPropertyMeasExtension";
			m_HashMap["EECUPROPERTYMEASDATATYPE"]="eECUPropertyMeasDatatype";
			m_HashMap["EECUPROPERTYMEASBYTEORDER"]="eECUPropertyMeasByteOrder";
			m_HashMap["EECUPROPERTYMEASMAXIMUM"]="eECUPropertyMeasMaximum";
			m_HashMap["EECUPROPERTYMEASMINIMUM"]="eECUPropertyMeasMinimum";
			m_HashMap["EECUPROPERTYMEASREADONLY"]="eECUPropertyMeasReadOnly";
			m_HashMap["EECUPROPERTYMEASISVIRTUAL"]="eECUPropertyMeasIsVirtual";
			m_HashMap["EECUPROPERTYMEASUNIT"]="eECUPropertyMeasUnit";
			m_HashMap["EECUPROPERTYMEASCOMMENT"]="eECUPropertyMeasComment";
			m_HashMap["EECUPROPERTYMEASSCALEFACTOR"]="eECUPropertyMeasScaleFactor";
			m_HashMap["EECUPROPERTYMEASSCALEOFFSET"]="eECUPropertyMeasScaleOffset";
			m_HashMap["EECUPROPERTYMEASSCALETYPE"]="eECUPropertyMeasScaleType";
			m_HashMap["EECUPROPERTYCHARADDRESS"]="eECUPropertyCharAddress";
			m_HashMap["EECUPROPERTYCHAREXTENSION"]="eECUPropertyCharExtension";
			m_HashMap["EECUPROPERTYCHARDATATYPE"]="eECUPropertyCharDatatype";
			m_HashMap["EECUPROPERTYCHARBYTEORDER"]="eECUPropertyCharByteOrder";
			m_HashMap["EECUPROPERTYCHARDIMENSION"]="eECUPropertyCharDimension";
			m_HashMap["EECUPROPERTYCHARSIZES"]="eECUPropertyCharSizes";
			m_HashMap["EECUPROPERTYCHARXAXIS"]="eECUPropertyCharXAxis";
			m_HashMap["EECUPROPERTYCHARYAXIS"]="eECUPropertyCharYAxis";
			m_HashMap["EECUPROPERTYCHARMAXIMUM"]="eECUPropertyCharMaximum";
			m_HashMap["EECUPROPERTYCHARMINIMUM"]="eECUPropertyCharMinimum";
			m_HashMap["EECUPROPERTYCHARREADONLY"]="eECUPropertyCharReadOnly";
			m_HashMap["EECUPROPERTYCHARUNIT"]="eECUPropertyCharUnit";
			m_HashMap["EECUPROPERTYCHARCOMMENT"]="eECUPropertyCharComment";
			m_HashMap["EECUPROPERTYCHARSCALEFACTOR"]="eECUPropertyCharScaleFactor";
			m_HashMap["EECUPROPERTYCHARSCALEOFFSET"]="eECUPropertyCharScaleOffset";
			m_HashMap["EECUPROPERTYCHARSCALETYPE"]="eECUPropertyCharScaleType";
			m_HashMap["EECUPROPERTYGROUPISROOT"]="eECUPropertyGroupIsRoot";
			m_HashMap["EECUPROPERTYIPADDRESS"]="eECUPropertyIPAddress";
			m_HashMap["EECUPROPERTYIPPORT"]="eECUPropertyIPPort";
			m_HashMap["EECUPROPERTYDTOID"]="eECUPropertyDTOID";
			m_HashMap["EECUPROPERTYCROID"]="eECUPropertyCROID";
			m_HashMap["EECUPROPERTYCANBAUDRATE"]="eECUPropertyCANBaudrate";
			m_HashMap["EECUPROPERTYPGMCOMPRESSIONMETHOD"]="eECUPropertyPGMCompressionMethod";
			m_HashMap["EECUPROPERTYPGMENCRYPTIONMETHOD"]="eECUPropertyPGMEncryptionMethod";
			m_HashMap["EECUPROPERTYPGMPROGRAMMINGMETHOD"]="eECUPropertyPGMProgrammingMethod";
			m_HashMap["EECUPROPERTYPGMACCESSMETHOD"]="eECUPropertyPGMAccessMethod";
			m_HashMap["EECUPROPERTYCRCBITREFLECTION"]="eECUPropertyCRCBitReflection";
			m_HashMap["EECUPROPERTYCRCSTARTVALUE"]="eECUPropertyCRCStartValue";
			// OptCmd values keep an all-caps command part, as in eECUPropertyOptCmdGETSEED. Their
			// keys differ from the values only in the leading mixed-case prefix.
			m_HashMap["EECUPROPERTYOPTCMDGETSEED"]="eECUPropertyOptCmdGETSEED";
			m_HashMap["EECUPROPERTYOPTCMDUNLOCK"]="eECUPropertyOptCmdUNLOCK";
			m_HashMap["EECUPROPERTYOPTCMDDNLOAD6"]="eECUPropertyOptCmdDNLOAD6";
			m_HashMap["EECUPROPERTYOPTCMDSHORTUP"]="eECUPropertyOptCmdSHORTUP";
			m_HashMap["EECUPROPERTYOPTCMDSELECTCALPAGE"]="eECUPropertyOptCmdSELECTCALPAGE";
			m_HashMap["EECUPROPERTYOPTCMDSETSSTATUS"]="eECUPropertyOptCmdSETSSTATUS";
			m_HashMap["EECUPROPERTYOPTCMDGETSSTATUS"]="eECUPropertyOptCmdGETSSTATUS";
			m_HashMap["EECUPROPERTYOPTCMDBUILDCHKSUM"]="eECUPropertyOptCmdBUILDCHKSUM";
			m_HashMap["EECUPROPERTYOPTCMDCLEARMEMORY"]="eECUPropertyOptCmdCLEARMEMORY";
			m_HashMap["EECUPROPERTYOPTCMDPROGRAM"]="eECUPropertyOptCmdPROGRAM";
			m_HashMap["EECUPROPERTYOPTCMDPROGRAM6"]="eECUPropertyOptCmdPROGRAM6";
			m_HashMap["EECUPROPERTYOPTCMDMOVE"]="eECUPropertyOptCmdMOVE";
			m_HashMap["EECUPROPERTYOPTCMDTEST"]="eECUPropertyOptCmdTEST";
			m_HashMap["EECUPROPERTYOPTCMDGETACTIVECALPAGE"]="eECUPropertyOptCmdGETACTIVECALPAGE";
			m_HashMap["EECUPROPERTYOPTCMDSTARTSTOPALL"]="eECUPropertyOptCmdSTARTSTOPALL";
			m_HashMap["EECUPROPERTYOPTCMDDIAGSERVICE"]="eECUPropertyOptCmdDIAGSERVICE";
			// Last of the 103 ECU entries and of all 314 entries, which matches the capacity given
			// to the Hashtable in the constructor.
			m_HashMap["EECUPROPERTYOPTCMDACTIONSERVICE"]="eECUPropertyOptCmdACTIONSERVICE";
			// Init has no failure path of its own. It returns true once the last entry is written,
			// and an exception thrown by the table would propagate to the constructor instead of
			// producing false.
			return true;
		}

		
	}
}
