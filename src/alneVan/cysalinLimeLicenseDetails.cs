/*
 * License details record; ExpiryDate is recomputed on each read as now plus DaysLeft, so DaysLeft
 * 1.5 read at 06:00 gives 18:00 the next day.
 */
using System;
using wyDay.TurboActivate;
using System.Xml.Serialization;
using SydaVan.Engine.Dps.Params;
using NLog.Fluent;


namespace alneVan
{
    public class cysalinLimeLicenseDetails
    {
        public string License { get; set; }
        public string MachineId { get; set; }
        public string UserCompany { get; set; }

        public double DaysLeft { get; set; }
        public DateTime ExpiryDate { get => DateTime.Now.AddDays(DaysLeft); }
    }
}
