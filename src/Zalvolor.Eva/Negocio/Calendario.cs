using System;
using System.Globalization;
using System.Xml;

namespace Zalvolor.Eva.Negocio
{
    /// <summary>
    /// Working calendar in the Microsoft Project shape: the weekly WeekDays (DayType 1 = Sunday
    /// ... 7 = Saturday) and the DayType 0 exceptions that replace them over a TimePeriod.
    /// </summary>
    public class Calendario
    {
        private XmlElement calendario;
        private XmlNamespaceManager nsmgr;

        public Calendario(XmlElement calendario, XmlNamespaceManager nsmgr)
        {
            this.calendario = calendario;
            this.nsmgr = nsmgr;
        }

        /// <summary>
        /// Working time between inicio and fim; an end before the start gives zero.
        /// </summary>
        public TimeSpan PeriodoUtil(DateTime inicio, DateTime fim)
        {
            TimeSpan total = TimeSpan.Zero;
            for (DateTime dia = inicio.Date; dia <= fim.Date; dia = dia.AddDays(1))
            {
                foreach (XmlElement periodo in Periodos(dia))
                {
                    DateTime de = dia + TimeSpan.Parse(periodo.SelectSingleNode("eva:FromTime", nsmgr).InnerText, CultureInfo.InvariantCulture);
                    DateTime ate = dia + TimeSpan.Parse(periodo.SelectSingleNode("eva:ToTime", nsmgr).InnerText, CultureInfo.InvariantCulture);
                    if (de < inicio) de = inicio;
                    if (ate > fim) ate = fim;
                    if (ate > de) total += ate - de;
                }
            }
            return total;
        }

        /// <summary>
        /// The day's WorkingTime spans: from the exception that covers it, else from its weekday.
        /// </summary>
        private XmlNodeList Periodos(DateTime dia)
        {
            const string periodos = "[eva:DayWorking=1]/eva:WorkingTimes/eva:WorkingTime";
            foreach (XmlElement excecao in calendario.SelectNodes("eva:WeekDays/eva:WeekDay[eva:DayType=0]", nsmgr))
            {
                if (Data(excecao, "eva:TimePeriod/eva:FromDate") <= dia && dia <= Data(excecao, "eva:TimePeriod/eva:ToDate"))
                    return excecao.SelectNodes("self::*" + periodos, nsmgr);
            }
            return calendario.SelectNodes("eva:WeekDays/eva:WeekDay[eva:DayType=" + ((int)dia.DayOfWeek + 1) + "]" + periodos, nsmgr);
        }

        private DateTime Data(XmlNode no, string caminho)
        {
            return XmlConvert.ToDateTime(no.SelectSingleNode(caminho, nsmgr).InnerText, XmlDateTimeSerializationMode.Unspecified).Date;
        }
    }
}
