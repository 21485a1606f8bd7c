/*
 * Records a remote login detail through MobWebConnectDB only when the company is cloud-hosted and
 * returns the log ID it gets back. Otherwise, or on any exception, it returns an empty string.
 */
using System;
using Common;
using DataAccess;
using Mid.DAL;
using Mid.DS;

namespace Mid
{
    public class MobWebConnectBL
    {

        public string postRemoteLogDet(string userId, string OTP, string remarks)
        {
            string strLogId=string.Empty ;
            try
            {
                if (Settings.companyInfo.isCloudHost)
                {
                    MobWebConnectDB mobWebConnectDB = new MobWebConnectDB();

                    strLogId = mobWebConnectDB.postRemoteLogDet(userId, OTP, remarks);
                }
                else
                {
                    strLogId = "";
                }
            }
            catch (Exception ex) { }
            return strLogId;
        }
    }
}
