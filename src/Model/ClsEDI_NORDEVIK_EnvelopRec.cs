/*
 * Plain field holder for an envelope header that inherits nothing from the bill models. HMakeDate
 * is kept as text, and the tests read it back unchanged.
 */
namespace Model
{
    /// <summary>
    /// Imported EDI envelope (EDI_NORDEVIK_EnvelopRec).
    /// </summary>
    public class ClsEDI_NORDEVIK_EnvelopRec
    {
        public long HInterID;
        public long HRelationInterID;
        public string HFileName;
        public string HFilePath;
        public string HMessageTypeCode;
        public string HMessageType;
        public string HSender;
        public string HReceiver;
        public string HMaker;
        public string HMakeDate;
    }
}
