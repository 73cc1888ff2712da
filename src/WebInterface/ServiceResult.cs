/*
 * JSON reply shape of the web service; WebAccessor treats status 0 as success.
 */
namespace Wellazo.Exams.Dratetra.Encryption.ServerSide.Service
{
    public class ServiceResult
    {
        public int status;
        public string sCode;
        public string rspMsg;
        public string Data;
    }
}
