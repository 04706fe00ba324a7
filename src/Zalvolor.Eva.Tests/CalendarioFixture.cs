/*
 * Loads a fixed calendar in the eva namespace and checks how many working hours
 * Calendario.PeriodoUtil counts between two instants. The calendar combines a weekly pattern with
 * date-range exceptions. Each assertion picks a range that exercises one rule: a single working
 * interval, a whole day, a range ending in a non-working exception, a full week crossing several
 * exceptions, and an exception that carries its own working times.
 */
using System;
using Zalvolor.Eva.Negocio;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Xml;

namespace Zalvolor.Eva.Tests
{
    [TestClass()]
    public class CalendarioFixture
    {
        /// <summary>
        /// DayType 1 to 7 entries give the weekly hours. Type 1 has 09-12 and 13-18 (8h), types 2
        /// to 5 have 08:30-12:30 and 13:30-17:30 (8h), type 6 is off, and type 7 works 00-01 (1h).
        /// DayType 0 entries carry dated periods: 3 September and 5-6 September are off, and 14-21
        /// October works 01:00-14:00. The assertions show that type 1 applies to Sunday 2 September
        /// 2007.
        /// </summary>
        public const string  calendar1 = @"
	        <Calendar xmlns='urn:zalvolor.br/2007/eva'>
		        <UID>1</UID>
		        <Name>Padrão</Name>
		        <IsBaseCalendar>1</IsBaseCalendar>
		        <BaseCalendarUID>-1</BaseCalendarUID>
		        <WeekDays>
			        <WeekDay>
				        <DayType>1</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>09:00:00</FromTime>
						        <ToTime>12:00:00</ToTime>
					        </WorkingTime>
					        <WorkingTime>
						        <FromTime>13:00:00</FromTime>
						        <ToTime>18:00:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>2</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>08:30:00</FromTime>
						        <ToTime>12:30:00</ToTime>
					        </WorkingTime>
					        <WorkingTime>
						        <FromTime>13:30:00</FromTime>
						        <ToTime>17:30:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>3</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>08:30:00</FromTime>
						        <ToTime>12:30:00</ToTime>
					        </WorkingTime>
					        <WorkingTime>
						        <FromTime>13:30:00</FromTime>
						        <ToTime>17:30:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>4</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>08:30:00</FromTime>
						        <ToTime>12:30:00</ToTime>
					        </WorkingTime>
					        <WorkingTime>
						        <FromTime>13:30:00</FromTime>
						        <ToTime>17:30:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>5</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>08:30:00</FromTime>
						        <ToTime>12:30:00</ToTime>
					        </WorkingTime>
					        <WorkingTime>
						        <FromTime>13:30:00</FromTime>
						        <ToTime>17:30:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>6</DayType>
				        <DayWorking>0</DayWorking>
			        </WeekDay>
			        <WeekDay>
				        <DayType>7</DayType>
				        <DayWorking>1</DayWorking>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>00:00:00</FromTime>
						        <ToTime>01:00:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
			        <WeekDay>
				        <DayType>0</DayType>
				        <DayWorking>0</DayWorking>
				        <TimePeriod>
					        <FromDate>2007-09-03T00:00:00</FromDate>
					        <ToDate>2007-09-03T23:59:00</ToDate>
				        </TimePeriod>
			        </WeekDay>
			        <WeekDay>
				        <DayType>0</DayType>
				        <DayWorking>0</DayWorking>
				        <TimePeriod>
					        <FromDate>2007-09-05T00:00:00</FromDate>
					        <ToDate>2007-09-06T23:59:00</ToDate>
				        </TimePeriod>
			        </WeekDay>
			        <WeekDay>
				        <DayType>0</DayType>
				        <DayWorking>1</DayWorking>
				        <TimePeriod>
					        <FromDate>2007-10-14T00:00:00</FromDate>
					        <ToDate>2007-10-21T23:59:00</ToDate>
				        </TimePeriod>
				        <WorkingTimes>
					        <WorkingTime>
						        <FromTime>01:00:00</FromTime>
						        <ToTime>14:00:00</ToTime>
					        </WorkingTime>
				        </WorkingTimes>
			        </WeekDay>
		        </WeekDays>
	        </Calendar>";


        /// <summary>
        /// The calendar XML is loaded into this document, and its DocumentElement is what
        /// Calendario receives.
        /// </summary>
        private XmlDocument xml;
        /// <summary>
        /// This manager is built on the same NameTable as xml and is passed to Calendario along
        /// with the element. It maps the eva prefix to the namespace that the calendar XML declares
        /// as its default.
        /// </summary>
        private XmlNamespaceManager nsmgr;

        /// <summary>
        /// MSTest creates a fresh instance for each test method, so every test gets its own empty
        /// document and namespace manager.
        /// </summary>
        public CalendarioFixture()
        {
            xml = new XmlDocument();
            nsmgr = new XmlNamespaceManager(xml.NameTable);
            nsmgr.AddNamespace("eva", "urn:zalvolor.br/2007/eva");
        }

        [TestMethod()]
        public void Calendario1()
        {
            xml.LoadXml(calendar1);
            Calendario c = new Calendario(xml.DocumentElement, nsmgr);

            // 09:00-12:00 on Sunday 2 September falls entirely inside the first type 1 interval,
            // giving 3h.
            Assert.AreEqual(new TimeSpan(3, 0, 0), c.PeriodoUtil(new DateTime(2007, 9, 2, 9, 0, 0), new DateTime(2007, 9, 2, 12, 0, 0)), "unico periodo util");
            // Running the same day to 22:00 covers both Sunday intervals: 3h + 5h = 8h. The hours
            // of types 2 to 5 would give 3.5h + 4h = 7.5h, so this case pins Sunday to type 1.
            Assert.AreEqual(new TimeSpan(8, 0, 0), c.PeriodoUtil(new DateTime(2007, 9, 2, 9, 0, 0), new DateTime(2007, 9, 2, 22, 0, 0)), "dia util inteiro");
            // From noon Sunday only 13:00-18:00 counts, giving 5h. Monday 3 September is an off
            // exception, so nothing is added up to 22:00.
            Assert.AreEqual(new TimeSpan(5, 0, 0), c.PeriodoUtil(new DateTime(2007, 9, 2, 12, 0, 0), new DateTime(2007, 9, 3, 22, 0, 0)), "inicio em periodo util, terminando em excecao");
            // Sunday gives 8h, Monday is off by exception, Tuesday gives 8h, and Wednesday and
            // Thursday are off by exception. Friday (type 6) is off and Saturday 00:00-01:00 gives
            // 1h, for a total of 8 + 8 + 1 = 17h.
            Assert.AreEqual(new TimeSpan(17, 0, 0), c.PeriodoUtil(new DateTime(2007, 9, 2, 9, 0, 0), new DateTime(2007, 9, 8, 22, 0, 0)), "semana completa com excecoes");
            // 14 October is a Sunday inside the working exception, whose 01:00-14:00 replaces the
            // weekly 8h: 13h.
            Assert.AreEqual(new TimeSpan(13, 0, 0), c.PeriodoUtil(new DateTime(2007, 10, 14, 0, 0, 0), new DateTime(2007, 10, 15, 0, 0, 0)), "excecao com periodo util");
        }
    }
}
