// The program's own string lookups. Each returns its key as text; the strings themselves are
// not part of this source.
using System.Linq;
using System.Runtime.CompilerServices;

namespace A
{
    /// <summary>
    /// Holds a single method that maps an integer key to its decimal text; callers build messages
    /// by joining several of its results.
    /// </summary>
    public static class ca89b72bc7e3e4aca914897ab3cbfc6d8
    {
        /// <summary>
        /// Returns key.ToString() under the current culture, so 5817 gives "5817". Any int is
        /// accepted, and nothing is looked up or cached.
        /// </summary>
        public static string c0a1ca7510c93f2eb33853e02767de18f(int key)
        {
            return key.ToString();
        }
    }
}

namespace NestedA
{
    /// <summary>
    /// Each public A_n method returns its own number n as text. The number comes from the method's
    /// name, so the returned string depends on the name alone.
    /// </summary>
    public static class A
    {
        // The key is the number in the method's name: A_15() gives "15".
        private static string Key([CallerMemberName] string name = null)
        {
            // Drops the first two characters of the caller's name, so "A_15" gives "15" and
            // "A_100" gives "100". CallerMemberName fills name only when the argument is omitted,
            // so every A_n calls Key() with no argument. Renaming a method changes the text it
            // returns.
            return name.Substring(2);
        }
        /// <summary>
        /// The first key. The numbers rise by one down to A_111 but skip 41 and 77, so no method
        /// returns those keys.
        /// </summary>
        public static string A_15() { return Key(); }
        public static string A_16() { return Key(); }
        public static string A_17() { return Key(); }
        public static string A_18() { return Key(); }
        public static string A_19() { return Key(); }
        public static string A_20() { return Key(); }
        public static string A_21() { return Key(); }
        public static string A_22() { return Key(); }
        public static string A_23() { return Key(); }
        public static string A_24() { return Key(); }
        public static string A_25() { return Key(); }
        public static string A_26() { return Key(); }
        public static string A_27() { return Key(); }
        public static string A_28() { return Key(); }
        public static string A_29() { return Key(); }
        public static string A_30() { return Key(); }
        public static string A_31() { return Key(); }
        public static string A_32() { return Key(); }
        public static string A_33() { return Key(); }
        public static string A_34() { return Key(); }
        public static string A_35() { return Key(); }
        public static string A_36() { return Key(); }
        public static string A_37() { return Key(); }
        public static string A_38() { return Key(); }
        public static string A_39() { return Key(); }
        public static string A_40() { return Key(); }
        public static string A_42() { return Key(); }
        public static string A_43() { return Key(); }
        public static string A_44() { return Key(); }
        public static string A_45() { return Key(); }
        public static string A_46() { return Key(); }
        public static string A_47() { return Key(); }
        public static string A_48() { return Key(); }
        public static string A_49() { return Key(); }
        public static string A_50() { return Key(); }
        public static string A_51() { return Key(); }
        public static string A_52() { return Key(); }
        public static string A_53() { return Key(); }
        public static string A_54() { return Key(); }
        public static string A_55() { return Key(); }
        public static string A_56() { return Key(); }
        public static string A_57() { return Key(); }
        public static string A_58() { return Key(); }
        public static string A_59() { return Key(); }
        public static string A_60() { return Key(); }
        public static string A_61() { return Key(); }
        public static string A_62() { return Key(); }
        public static string A_63() { return Key(); }
        public static string A_64() { return Key(); }
        public static string A_65() { return Key(); }
        public static string A_66() { return Key(); }
        public static string A_67() { return Key(); }
        public static string A_68() { return Key(); }
        public static string A_69() { return Key(); }
        public static string A_70() { return Key(); }
        public static string A_71() { return Key(); }
        public static string A_72() { return Key(); }
        public static string A_73() { return Key(); }
        public static string A_74() { return Key(); }
        public static string A_75() { return Key(); }
        public static string A_76() { return Key(); }
        public static string A_78() { return Key(); }
        public static string A_79() { return Key(); }
        public static string A_80() { return Key(); }
        public static string A_81() { return Key(); }
        public static string A_82() { return Key(); }
        public static string A_83() { return Key(); }
        public static string A_84() { return Key(); }
        public static string A_85() { return Key(); }
        public static string A_86() { return Key(); }
        public static string A_87() { return Key(); }
        public static string A_88() { return Key(); }
        public static string A_89() { return Key(); }
        public static string A_90() { return Key(); }
        public static string A_91() { return Key(); }
        public static string A_92() { return Key(); }
        public static string A_93() { return Key(); }
        public static string A_94() { return Key(); }
        public static string A_95() { return Key(); }
        public static string A_96() { return Key(); }
        public static string A_97() { return Key(); }
        public static string A_98() { return Key(); }
        public static string A_99() { return Key(); }
        public static string A_100() { return Key(); }
        public static string A_101() { return Key(); }
        public static string A_102() { return Key(); }
        public static string A_103() { return Key(); }
        public static string A_104() { return Key(); }
        public static string A_105() { return Key(); }
        public static string A_106() { return Key(); }
        public static string A_107() { return Key(); }
        public static string A_108() { return Key(); }
        public static string A_109() { return Key(); }
        public static string A_110() { return Key(); }
        /// <summary>
        /// A_111 returns "111", the highest key; Substring(2) keeps every digit, however many there
        /// are.
        /// </summary>
        public static string A_111() { return Key(); }
    }
}

namespace QuadeRio
{
    /// <summary>
    /// StringTable, StringResource and ClsMainSetting each expose one method with the same body:
    /// the key as decimal text, so 309 gives "309".
    /// </summary>
    public static class StringTable
    {
        /// <summary>
        /// There is no range check. A negative key comes back with the culture's negative sign, so
        /// -1 gives "-1" under the invariant culture.
        /// </summary>
        public static string Get(int key)
        {
            return key.ToString();
        }
    }

    public static class StringResource
    {
        /// <summary>
        /// Gives the same result as StringTable.Get for every key, so either class can be called
        /// without changing the output.
        /// </summary>
        public static string Get(int key)
        {
            return key.ToString();
        }
    }

    public static class ClsMainSetting
    {
        /// <summary>
        /// Works like the other lookups: the 14 in the name plays no part in the body, which
        /// returns the key unchanged as text.
        /// </summary>
        public static string LOAD_SET_Val_14(int key)
        {
            return key.ToString();
        }
    }

    /// <summary>
    /// Each field holds its own name, fixed by nameof at compile time, so strLANGSTR309 is
    /// "strLANGSTR309". Renaming a field changes its value, and a new field needs no other change.
    /// </summary>
    public static class FileImportMain
    {
        public static readonly string strLANGSTR309 = nameof(strLANGSTR309);
        public static readonly string strLANGSTR313 = nameof(strLANGSTR313);
        public static readonly string strLANGSTR314 = nameof(strLANGSTR314);
        public static readonly string strLANGSTR316 = nameof(strLANGSTR316);
        public static readonly string strLANGSTR319 = nameof(strLANGSTR319);
        public static readonly string strLANGSTR323 = nameof(strLANGSTR323);
        public static readonly string strLANGSTR385 = nameof(strLANGSTR385);
        public static readonly string strLANGSTR489 = nameof(strLANGSTR489);
        public static readonly string strLANGSTR490 = nameof(strLANGSTR490);
        public static readonly string strLANGSTR491 = nameof(strLANGSTR491);
        public static readonly string strLANGSTR539 = nameof(strLANGSTR539);
        public static readonly string strLANGSTR540 = nameof(strLANGSTR540);
    }

    /// <summary>
    /// As in FileImportMain, each readonly field's value is its own identifier, so logEnd holds
    /// "logEnd". The fields are set once when the class is first used and cannot be reassigned.
    /// </summary>
    public static class Constants
    {
        public static readonly string FolderMigrationCompleteMessage = nameof(FolderMigrationCompleteMessage);
        public static readonly string FolderMigrationCompleteMessageOverWritable = nameof(FolderMigrationCompleteMessageOverWritable);
        public static readonly string FolderMigrationDestinationMessage = nameof(FolderMigrationDestinationMessage);
        public static readonly string MsgTextMigrationFinishedPurchaseForFullLicense = nameof(MsgTextMigrationFinishedPurchaseForFullLicense);
        public static readonly string fileExtensionMbox = nameof(fileExtensionMbox);
        public static readonly string logEnd = nameof(logEnd);
        public static readonly string mailBoxInbox = nameof(mailBoxInbox);
        public static readonly string standard_backslash = nameof(standard_backslash);
        public static readonly string strDefaultNotApplicableImpersonateValue = nameof(strDefaultNotApplicableImpersonateValue);
        public static readonly string strFilterCondition_ErrorImpersonatingUser = nameof(strFilterCondition_ErrorImpersonatingUser);
        public static readonly string strFilterCondition_ErrorLogonMailbox = nameof(strFilterCondition_ErrorLogonMailbox);
        public static readonly string strImapExportReport = nameof(strImapExportReport);
        public static readonly string strLogItemCreatingPstWithExtension = nameof(strLogItemCreatingPstWithExtension);
        public static readonly string strLogMigrationAbortedText = nameof(strLogMigrationAbortedText);
        public static readonly string strLogMigrationCompleteText = nameof(strLogMigrationCompleteText);
        public static readonly string strLogSourceOfPst = nameof(strLogSourceOfPst);
        public static readonly string strNotificationMailMessageForDemoLicense = nameof(strNotificationMailMessageForDemoLicense);
        public static readonly string strTextNotePadExe = nameof(strTextNotePadExe);
    }
}

namespace QuadeRio.Properties
{
    /// <summary>
    /// Each property returns its own name on every read, so MsgExit gives "MsgExit". Nothing is
    /// read from a resource file, and the class is internal, so only this assembly can use it.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The nameof result is fixed when the code is compiled, so renaming a property changes the
        /// text its callers receive.
        /// </summary>
        internal static string BckSlsh { get { return nameof(BckSlsh); } }
        internal static string BtnAboRetext { get { return nameof(BtnAboRetext); } }
        internal static string FIleNameMergedStar { get { return nameof(FIleNameMergedStar); } }
        internal static string FileFindFolder { get { return nameof(FileFindFolder); } }
        internal static string FileFindPublicFolder { get { return nameof(FileFindPublicFolder); } }
        internal static string HowManyFilesTools { get { return nameof(HowManyFilesTools); } }
        internal static string MsgExit { get { return nameof(MsgExit); } }
        internal static string PgbEqual { get { return nameof(PgbEqual); } }
        internal static string ProcessNotepad { get { return nameof(ProcessNotepad); } }
    }
}

namespace QuadeRio
{
    public partial class frmMainControl
    {
        // Index lookups: each entry is its own index as text.
        private static readonly string[] StringArray1 = System.Linq.Enumerable.Range(0, 1000).Select(i => i.ToString()).ToArray();
        /// <summary>
        /// Built when the type is initialised, with indexes 0 to 999, so StringArray2[42] is "42".
        /// An index of 1000 or above, or a negative one, throws IndexOutOfRangeException. The two
        /// arrays hold the same content but are separate instances.
        /// </summary>
        private static readonly string[] StringArray2 = System.Linq.Enumerable.Range(0, 1000).Select(i => i.ToString()).ToArray();
    }
}
