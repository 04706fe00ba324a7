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
        /// <summary>
        /// Lets the analysis run as a plain console entry point, outside the MSTest runner.
        /// </summary>
        public static void Main()
        {
            AnaliseFixture a = new AnaliseFixture();
            a.AnaliseFixture1();
        }

        [TestMethod()]
        public void AnaliseFixture1()
        {
            // The transform output is held in memory and parsed straight back, so no intermediate
            // file is written.
            using (MemoryStream s = new MemoryStream())
            {
                XmlDocument doc = new XmlDocument();
                XslCompiledTransform transform = new XslCompiledTransform();
                XsltArgumentList args = new XsltArgumentList();

                // Each superior-objective metric is passed as zero under the empty namespace URI,
                // the form these XSLT parameters are declared with.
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

                XmlDocument obj = new XmlDocument();
                transform.Load(@"C:\Users\Developer\Documents\Visual Studio 2005\Projects\Zalvolor.Eva\Zalvolor.Eva\Importacao\MicrosoftProject.xslt");
                transform.Transform(@"C:\Users\Developer\Documents\Visual Studio 2005\Projects\Zalvolor.Eva\Zalvolor.Eva\Testes\EMC8.xml", null, s);
                // Rewind after the transform writes; otherwise Load starts reading at the end of
                // the stream and finds no root element.
                s.Position = 0;
                doc.Load(s);
                // Processar works on the converted document, not on the raw scheduling export.
                Analise a = new Analise(doc);
                a.Processar();
            }
        }
    }
}
