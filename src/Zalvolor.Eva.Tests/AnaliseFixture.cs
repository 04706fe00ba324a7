/*
 * Converts the EMC8.xml project export into the eva format with an XSLT, runs Analise over the
 * resulting document and checks the earned-value figures found there afterwards. The transform
 * writes to an in-memory stream, which is read back into an XmlDocument; that one document is
 * handed to Analise and then queried by the assertions. Main calls the test method directly, so
 * the same check can run without the MSTest runner.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Xml;
using System.Xml.Xsl;
using Zalvolor.Eva.Negocio;
using System.IO;

namespace Zalvolor.Eva.Tests
{
    [TestClass()]
    public class AnaliseFixture
    {
        public static void Main()
        {
            AnaliseFixture a = new AnaliseFixture();
            a.AnaliseFixture1();
        }

        [TestMethod()]
        public void AnaliseFixture1()
        {
            using (MemoryStream s = new MemoryStream())
            {
                XmlDocument doc = new XmlDocument();
                XslCompiledTransform transform = new XslCompiledTransform();
                XsltArgumentList args = new XsltArgumentList();

                // Each ObjetivoSuperior parameter goes to the stylesheet with an empty namespace
                // URI and the value 0. The last assertion expects the superior objective's BAC to
                // read 0, which matches these values.
                args.AddParam("BACObjetivoSuperior", String.Empty, 0);
                args.AddParam("ACObjetivoSuperior", String.Empty, 0);
                args.AddParam("EVObjetivoSuperior", String.Empty, 0);
                args.AddParam("PVObjetivoSuperior", String.Empty, 0);
                args.AddParam("SPIObjetivoSuperior", String.Empty, 0);
                args.AddParam("CPIObjetivoSuperior", String.Empty, 0);
                args.AddParam("SVObjetivoSuperior", String.Empty, 0);
                args.AddParam("CVObjetivoSuperior", String.Empty, 0);
                args.AddParam("ETCObjetivoSuperior", String.Empty, 0);
                args.AddParam("EACObjetivoSuperior", String.Empty, 0);
                args.AddParam("VACObjetivoSuperior", String.Empty, 0);

                // Both paths are built from the application base directory, so the Importacao and
                // Testes folders must sit beside the test binaries.
                transform.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Importacao", "MicrosoftProject.xslt"));
                transform.Transform(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Testes", "EMC8.xml"), args, s);
                // Transform leaves the stream positioned at its end. Without rewinding, Load would
                // start reading after the written XML.
                s.Position = 0;
                doc.Load(s);
                Analise a = new Analise(doc);
                a.Processar();

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                nsmgr.AddNamespace("eva", "urn:zalvolor.br/2007/eva");
                // Values are compared as text, so number formatting matters. Under the usual
                // earned-value formulas the figures agree: EV = 0.9375 × 640000 = 600000, and an
                // EAC of 1500000 with a VAC of -300000 implies a BAC of 1200000.
                Assert.AreEqual("640000", doc.SelectSingleNode("/eva:Project/eva:Objetivo/eva:PV", nsmgr).InnerText, "PV");
                Assert.AreEqual("0.9375", doc.SelectSingleNode("/eva:Project/eva:Objetivo/eva:SPI", nsmgr).InnerText, "SPI");
                Assert.AreEqual("0.8", doc.SelectSingleNode("/eva:Project/eva:Objetivo/eva:CPI", nsmgr).InnerText, "CPI");
                Assert.AreEqual("1500000", doc.SelectSingleNode("/eva:Project/eva:Objetivo/eva:EAC", nsmgr).InnerText, "EAC");
                Assert.AreEqual("-300000", doc.SelectSingleNode("/eva:Project/eva:Objetivo/eva:VAC", nsmgr).InnerText, "VAC");
                Assert.AreEqual("0", doc.SelectSingleNode("/eva:Project/eva:ObjetivoSuperior/eva:BAC", nsmgr).InnerText, "BAC do objetivo superior");
            }
        }
    }
}
