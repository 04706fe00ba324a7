/*
 * Computes earned value metrics for a project document. It reads the status date and the project
 * calendar, then sums baseline cost, actual cost, earned value and planned value over the
 * non-summary tasks. From those sums it derives the indices and forecasts and appends them as an
 * Objetivo element on the root. Each call to Processar appends another Objetivo.
 */
using System;
using System.Xml;

namespace Zalvolor.Eva.Negocio
{
    /// <summary>
    /// Earned value analysis of a project converted to the eva document by MicrosoftProject.xslt.
    /// </summary>
    public class Analise
    {
        private const string Eva = "urn:zalvolor.br/2007/eva";

        private XmlDocument doc;
        private XmlNamespaceManager nsmgr;

        public Analise(XmlDocument doc)
        {
            this.doc = doc;
            nsmgr = new XmlNamespaceManager(doc.NameTable);
            // Every XPath in this class uses the eva prefix, which resolves through this manager
            // to the Eva namespace.
            nsmgr.AddNamespace("eva", Eva);
        }

        /// <summary>
        /// Appends to the root Project an Objetivo element with this project's metrics, named and
        /// ordered as in ObjetivoSuperior. Summary tasks are left out so that no cost counts twice.
        /// </summary>
        public void Processar()
        {
            XmlElement projeto = doc.DocumentElement;
            // StatusDate is preferred, and CurrentDate is used when the project has none.
            XmlNode dataStatus = projeto.SelectSingleNode("eva:StatusDate", nsmgr) ?? projeto.SelectSingleNode("eva:CurrentDate", nsmgr);
            DateTime status = XmlConvert.ToDateTime(dataStatus.InnerText, XmlDateTimeSerializationMode.Unspecified);
            // Selects the Calendar whose UID equals the project's own CalendarUID.
            Calendario calendario = new Calendario((XmlElement)projeto.SelectSingleNode("eva:Calendars/eva:Calendar[eva:UID=../../eva:CalendarUID]", nsmgr), nsmgr);

            double bac = 0, ac = 0, ev = 0, pv = 0;
            foreach (XmlElement tarefa in projeto.SelectNodes("eva:Tasks/eva:Task[eva:Summary=0]", nsmgr))
            {
                XmlNode linhaDeBase = tarefa.SelectSingleNode("eva:Baseline[eva:Number=0]", nsmgr);
                double custo = Numero(linhaDeBase, "eva:Cost");
                DateTime inicio = Data(linhaDeBase, "eva:Start");
                DateTime fim = Data(linhaDeBase, "eva:Finish");
                TimeSpan planejado = calendario.PeriodoUtil(inicio, fim);

                bac += custo;
                ac += Numero(tarefa, "eva:ActualCost");
                ev += custo * Numero(tarefa, "eva:PercentComplete") / 100;
                // Planned value is cost times the share of planned working time elapsed by the
                // status date. For example, 1000 of cost over 40 working hours with 10 elapsed
                // adds 250. A task with no working time counts in full once status reaches its
                // finish.
                if (planejado > TimeSpan.Zero)
                    pv += custo * calendario.PeriodoUtil(inicio, status < fim ? status : fim).Ticks / planejado.Ticks;
                else if (status >= fim)
                    pv += custo;
            }

            // With zero actual cost, double division gives infinity or NaN instead of throwing.
            double cpi = ev / ac;
            double etc = (bac - ev) / cpi;
            double eac = ac + etc;
            // The names and values are paired by index, so both arrays must keep the same order.
            string[] nomes = { "BAC", "AC", "EV", "PV", "SPI", "CPI", "SV", "CV", "ETC", "EAC", "VAC" };
            double[] valores = { bac, ac, ev, pv, ev / pv, cpi, ev - pv, ev - ac, etc, eac, bac - eac };

            XmlElement objetivo = doc.CreateElement("Objetivo", Eva);
            for (int i = 0; i < nomes.Length; i++)
                objetivo.AppendChild(doc.CreateElement(nomes[i], Eva)).InnerText = XmlConvert.ToString(valores[i]);
            projeto.AppendChild(objetivo);
        }

        private double Numero(XmlNode no, string caminho)
        {
            return XmlConvert.ToDouble(no.SelectSingleNode(caminho, nsmgr).InnerText);
        }

        private DateTime Data(XmlNode no, string caminho)
        {
            // Unspecified kind keeps the written clock time with no time zone shift.
            return XmlConvert.ToDateTime(no.SelectSingleNode(caminho, nsmgr).InnerText, XmlDateTimeSerializationMode.Unspecified);
        }
    }
}
