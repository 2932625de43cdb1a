/*
 * Builds the language-dependent source lists for the trace panel's combo boxes and moves sampled
 * values from the shared dataLog queue into the per-channel SciChart series. The OnNewData drains
 * run on the UI thread through Dispatcher.BeginInvoke and hold lockObj. ApplyCFG takes the same
 * lock when it clears the channel configuration flags and sends a configuration command.
 * RefreshTrigPointsAddPoints fills each configured channel with up to NUMBUFFERFFT samples in
 * channel order; CalcuateTimeSpan sets NUMBUFFERFFT from a text box. UpgradeListPointsFromCharts
 * then turns the plotted series into semicolon-separated text lines in dataFile: a title line,
 * then one line per point index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Timers;
using System.Threading;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals;
using System.Windows.Media.Media3D;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Windows.Media.TextFormatting;

namespace SelsaVan
{
    /// <summary>
    /// Lógica de interacción para PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Appends the source choices for one combo box to l1. Labels follow ParserFile.Culture,
        /// and the ids are the same in every language. It only appends and never clears l1, so a
        /// list filled twice holds each id twice. The ch argument only decides which object-monitor
        /// entries (ids 250 to 253) end the list. Counted from the code, the list holds 113 entries
        /// when ch is 0, 110 when ch is 1 to 4, and 109 for any other ch.
        /// </summary>
        private void FillList(List<ComboboxItem> l1, bool isChannelList, int ch)   // list /   isChannelList true: Not Selected, isChannelList false: Immediate Trigger
        {
            // Only "ko-KR" and "zh-CN" get their own labels. Any other culture string, including
            // null, falls to the default label set shared with "en-US". All three branches add the
            // same ids in the same order, so an entry's position depends only on ch, never on the
            // culture.
            switch (ParserFile.Culture)
            {
                // The case label and default share one body, so an unlisted culture gets exactly
                // the English texts below.
                case "en-US":
                default:

                    // Id 255 is always added first, so it is the first entry of the combo box in
                    // every language. Its text depends on how the list is used: with isChannelList
                    // true it reads as "Not Selected" for a channel source, and with isChannelList
                    // false it reads as the immediate-trigger choice for a trigger source.
                    if (isChannelList)
                        l1.Add(new ComboboxItem(255, "Not Selected"));
                    else
                        l1.Add(new ComboboxItem(255, "Immediate Trigger"));

                    // Ids 0 to 27 are contiguous and their labels carry units in brackets. A combo
                    // box index is not an id: id 255 sits at index 0, so index 1 holds id 0 and
                    // index 28 holds id 27.
                    l1.Add(new ComboboxItem(0, "Velocity Feedback[rpm, mm/s]"));			// 현재 속도
                    l1.Add(new ComboboxItem(1, "Velocity Command[rpm, mm/s]"));       	    // 지령 속도‎
                    l1.Add(new ComboboxItem(2, "Velocity Error[rpm, mm/s]"));		        // 속도 오차‎
                    l1.Add(new ComboboxItem(3, "Torque Feedback[%]"));      		        // 현재 토크‎
                    l1.Add(new ComboboxItem(4, "Torque Command[%]"));         			    // 지령 토크
                    l1.Add(new ComboboxItem(5, "Following Error[pulse]"));			        // 위치 오차‎
                    l1.Add(new ComboboxItem(6, "Accumulated Operation Overload[%]"));       // 누적 과부하‎
                    l1.Add(new ComboboxItem(7, "DC Link Voltage[V]"));		       	        // DC Link Voltage ‎
                    l1.Add(new ComboboxItem(8, "Accumulated Regenerative Overload[%]")); 	// 누적 회생 과부하‎
                    l1.Add(new ComboboxItem(9, "Encoder SingleTurn Data[pulse]"));		    // 엔코더 싱글턴 데이터‎
                    l1.Add(new ComboboxItem(10, "Inertia Ratio[%]"));					    // 관성비‎
                    l1.Add(new ComboboxItem(11, "Following Error Actual Value[UU]"));	    // 실제 위치 오차값‎
                    l1.Add(new ComboboxItem(12, "Drive Temperature 1[°C]"));				// 드라이브 온도‎ 1
                    l1.Add(new ComboboxItem(13, "Drive Temperature 2[°C]"));				// 드라이브 온도‎2
                    l1.Add(new ComboboxItem(14, "Encoder Temperature[°C]"));				// 엔코더 온도‎
                    l1.Add(new ComboboxItem(15, "Hall Signal Value"));                      // 홀센서 신호‎
                    l1.Add(new ComboboxItem(16, "U Phase Current[A]"));					    // U 상 전류‎
                    l1.Add(new ComboboxItem(17, "V Phase Current[A]"));						// V 상 전류‎
                    l1.Add(new ComboboxItem(18, "W Phase Current[A]"));						// W 상 전류‎
                    l1.Add(new ComboboxItem(19, "Position Actual Value[UU]"));              // 실제 위치값‎
                    l1.Add(new ComboboxItem(20, "Position Demand Value[UU]"));              // 요구 위치값‎
                    l1.Add(new ComboboxItem(21, "Position Command Velocity[rpm, mm/s]"));   // 위치 명령 속도‎
                    l1.Add(new ComboboxItem(22, "Hall U Value"));                           // U 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(23, "Hall V Value"));                           // V 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(24, "Hall W Value"));                           // W 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(25, "Commanded Motor Phase Angle"));            // 설정된 모터 위상각‎
                    l1.Add(new ComboboxItem(26, "Hall Phase Angle"));				        // 홀 위상각‎
                    l1.Add(new ComboboxItem(27, "Electric Angle"));                         // 전기각‎


                    // From id 100 on the ids have gaps: 113 to 115, 143 to 147 and 156 to 163 are
                    // never added. Going from a selected item back to its id therefore has to read
                    // the item's id, not compute it from the position.
                    l1.Add(new ComboboxItem(100, "POT"));		                    // OT POSITIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(101, "NOT"));		                    // OT NEGATIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(102, "HOME"));		                    // Homing Position 
                    l1.Add(new ComboboxItem(103, "STOP"));                          // Stop S-on		
                    l1.Add(new ComboboxItem(104, "PCON"));                          // Pcon, Mode change	
                    l1.Add(new ComboboxItem(105, "GAIN"));                          // Gain adjustment                
                    l1.Add(new ComboboxItem(106, "P_CL"));		                    // P-PrimaryMask Current limit
                    l1.Add(new ComboboxItem(107, "N_CL"));		                    // N-PrimaryMask Current limit 
                    l1.Add(new ComboboxItem(108, "PROBE1"));		                // Probe Signal1               
                    l1.Add(new ComboboxItem(109, "PROBE2"));		                // Probe Signal2               
                    l1.Add(new ComboboxItem(110, "EMG"));		                    // Emergency Stop 
                    l1.Add(new ComboboxItem(111, "A_RST"));		                    // Alarm Reset	
                    l1.Add(new ComboboxItem(112, "SV_ON"));                         // SV ON


                    // Ids 116 to 119 resume right after the unused ids 113 to 115.
                    l1.Add(new ComboboxItem(116, "START"));		                    // START
                    l1.Add(new ComboboxItem(117, "PAUSE"));		                    // PAUSE
                    l1.Add(new ComboboxItem(118, "REGT"));		                    // REG TRIGGER START
                    l1.Add(new ComboboxItem(119, "HSTART"));		                // HOMING START	

                    // The six ISEL entries take ids 120 to 125, so the digit in the label equals
                    // the id minus 120.
                    l1.Add(new ComboboxItem(120, "ISEL0"));	                        // ISEL BIT SELECT 0	
                    l1.Add(new ComboboxItem(121, "ISEL1"));	                        // ISEL BIT SELECT 1	
                    l1.Add(new ComboboxItem(122, "ISEL2"));	                        // ISEL BIT SELECT 2	
                    l1.Add(new ComboboxItem(123, "ISEL3"));	                        // ISEL BIT SELECT 3	
                    l1.Add(new ComboboxItem(124, "ISEL4"));	                        // ISEL BIT SELECT 4	
                    l1.Add(new ComboboxItem(125, "ISEL5"));	                        // ISEL BIT SELECT 5

                    // Ids 126 to 142 form one unbroken run of seventeen entries, ending before the
                    // next gap at 143.
                    l1.Add(new ComboboxItem(126, "ABS_RQ"));		                // ABSOLUTE REQUEST
                    l1.Add(new ComboboxItem(127, "JSTART"));		                // JOG START	
                    l1.Add(new ComboboxItem(128, "JDIR"));		                    // JOG DIRECTION 
                    l1.Add(new ComboboxItem(129, "PCLR"));		                    // Position Deviation Reset	
                    l1.Add(new ComboboxItem(130, "AVOR"));		                    // Alarm Override	
                    l1.Add(new ComboboxItem(131, "INHIB"));		                    // PWM INHIBIT	
                    l1.Add(new ComboboxItem(132, "BRAKE"));		                    // Brake Release 
                    l1.Add(new ComboboxItem(133, "ALARM"));		                    // Trouble 
                    l1.Add(new ComboboxItem(134, "READY"));		                    // Servo Ready  		
                    l1.Add(new ComboboxItem(135, "ZSPD"));		                    // Zero Speed  	
                    l1.Add(new ComboboxItem(136, "INPOS1"));		                // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(137, "TLMT"));		                    // Torque Limit NG?
                    l1.Add(new ComboboxItem(138, "VLMT"));		                    // Speed Limit NG?
                    l1.Add(new ComboboxItem(139, "INSPD"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(140, "WARN"));		                    // Warning	
                    l1.Add(new ComboboxItem(141, "TGON"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(142, "INPOS2"));		                // Pcon, Mode change? 

                    // ORG and EOS take ids 148 and 149, after the gap from 143 to 147.
                    l1.Add(new ComboboxItem(148, "ORG"));		                    // ORG 
                    l1.Add(new ComboboxItem(149, "EOS"));		                    // EOS 

                    // IOUT0 to IOUT5 map one to one onto ids 150 to 155, so the id minus 150 gives
                    // the number in the label.
                    l1.Add(new ComboboxItem(150, "IOUT0"));		                    // IOUT0		
                    l1.Add(new ComboboxItem(151, "IOUT1"));		                    // IOUT1		
                    l1.Add(new ComboboxItem(152, "IOUT2"));		                    // IOUT2		
                    l1.Add(new ComboboxItem(153, "IOUT3"));		                    // IOUT3		
                    l1.Add(new ComboboxItem(154, "IOUT4"));		                    // IOUT4		
                    l1.Add(new ComboboxItem(155, "IOUT5"));		                    // IOUT5		

                    // The sixteen ControlWord entries use ids 164 to 179, so bit n of the label
                    // has id 164 + n; ControlWord.10, for example, is id 174.
                    l1.Add(new ComboboxItem(164, "ControlWord.0"));	                // ControlWord.0		
                    l1.Add(new ComboboxItem(165, "ControlWord.1"));	                // ControlWord.1		
                    l1.Add(new ComboboxItem(166, "ControlWord.2"));	                // ControlWord.2		
                    l1.Add(new ComboboxItem(167, "ControlWord.3"));	                // ControlWord.3		
                    l1.Add(new ComboboxItem(168, "ControlWord.4"));	                // ControlWord.4		
                    l1.Add(new ComboboxItem(169, "ControlWord.5"));	                // ControlWord.5		
                    l1.Add(new ComboboxItem(170, "ControlWord.6"));	                // ControlWord.6		
                    l1.Add(new ComboboxItem(171, "ControlWord.7"));	                // ControlWord.7		
                    l1.Add(new ComboboxItem(172, "ControlWord.8"));	                // ControlWord.8		
                    l1.Add(new ComboboxItem(173, "ControlWord.9"));	                // ControlWord.9		
                    l1.Add(new ComboboxItem(174, "ControlWord.10"));	            // ControlWord.10		
                    l1.Add(new ComboboxItem(175, "ControlWord.11"));	            // ControlWord.11		
                    l1.Add(new ComboboxItem(176, "ControlWord.12"));	            // ControlWord.12		
                    l1.Add(new ComboboxItem(177, "ControlWord.13"));	            // ControlWord.13		
                    l1.Add(new ComboboxItem(178, "ControlWord.14"));	            // ControlWord.14		
                    l1.Add(new ComboboxItem(179, "ControlWord.15"));	            // ControlWord.15		

                    // The sixteen StatuslWord entries follow at 180 to 195, id 180 + n for bit n.
                    // StatuslWord.15 is id 195, the highest id added before the object monitors.
                    l1.Add(new ComboboxItem(180, "StatuslWord.0"));	                // StatuslWord.0		
                    l1.Add(new ComboboxItem(181, "StatuslWord.1"));	                // StatuslWord.1		
                    l1.Add(new ComboboxItem(182, "StatuslWord.2"));	                // StatuslWord.2		
                    l1.Add(new ComboboxItem(183, "StatuslWord.3"));	                // StatuslWord.3		
                    l1.Add(new ComboboxItem(184, "StatuslWord.4"));	                // StatuslWord.4		
                    l1.Add(new ComboboxItem(185, "StatuslWord.5"));	                // StatuslWord.5		
                    l1.Add(new ComboboxItem(186, "StatuslWord.6"));	                // StatuslWord.6		
                    l1.Add(new ComboboxItem(187, "StatuslWord.7"));	                // StatuslWord.7		
                    l1.Add(new ComboboxItem(188, "StatuslWord.8"));	                // StatuslWord.8		
                    l1.Add(new ComboboxItem(189, "StatuslWord.9"));	                // StatuslWord.9		
                    l1.Add(new ComboboxItem(190, "StatuslWord.10"));	            // StatuslWord.10		
                    l1.Add(new ComboboxItem(191, "StatuslWord.11"));	            // StatuslWord.11		
                    l1.Add(new ComboboxItem(192, "StatuslWord.12"));	            // StatuslWord.12		
                    l1.Add(new ComboboxItem(193, "StatuslWord.13"));	            // StatuslWord.13		
                    l1.Add(new ComboboxItem(194, "StatuslWord.14"));	            // StatuslWord.14		
                    l1.Add(new ComboboxItem(195, "StatuslWord.15"));	            // StatuslWord.15		

                    // With ch 0, all four object-monitor entries 250 to 253 are added. With ch
                    // from 1 to 4, only the one whose number matches ch is added; ch 3, for
                    // example, adds only id 252. Any other ch adds none. These are the only
                    // entries that differ between calls in the same culture.
                    if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                    if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                    if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                    if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                    // The break ends the shared en-US and default body, so the Korean entries
                    // below are never appended after the English ones.
                    break;

                // Korean labels replace the English ones for ids 0 to 27 and for the ControlWord
                // and StatuslWord bits. The short signal names from id 100 to 155 stay as in
                // English.
                case "ko-KR":

                    // In this language the isChannelList-true text stays in English. Only the
                    // isChannelList-false text is translated.
                    if (isChannelList)
                        l1.Add(new ComboboxItem(255, "Not Selected"));
                    else
                        l1.Add(new ComboboxItem(255, "즉시 트리거"));

                    // Same ids 0 to 27 in the same order as in the default branch; only the label
                    // text differs.
                    l1.Add(new ComboboxItem(0, "현재 속도 [rpm, mm/s]"));			// 현재 속도
                    l1.Add(new ComboboxItem(1, "지령 속도 [rpm, mm/s]"));       	    // 지령 속도‎
                    l1.Add(new ComboboxItem(2, "속도 오차 [rpm, mm/s]"));		        // 속도 오차‎
                    l1.Add(new ComboboxItem(3, "현재 토크 [%]"));      		        // 현재 토크‎
                    l1.Add(new ComboboxItem(4, "지령 토크 [%]"));         			    // 지령 토크
                    l1.Add(new ComboboxItem(5, "위치 오차 [pulse]"));			        // 위치 오차‎
                    l1.Add(new ComboboxItem(6, "누적 과부하 [%]"));       // 누적 과부하‎
                    l1.Add(new ComboboxItem(7, "DC Link 전압 V]"));       // DC Link Voltage ‎
                    l1.Add(new ComboboxItem(8, "누적 회생 과부하 [%]")); 	// 누적 회생 과부하‎
                    l1.Add(new ComboboxItem(9, "엔코더 싱글턴 데이터 [pulse]"));		    // 엔코더 싱글턴 데이터‎
                    l1.Add(new ComboboxItem(10, "관성비 [%]"));					    // 관성비‎
                    l1.Add(new ComboboxItem(11, "실제 위치 오차값 [UU]"));	    // 실제 위치 오차값‎
                    l1.Add(new ComboboxItem(12, "드라이브 온도1 [°C]"));				// 드라이브 온도‎ 1
                    l1.Add(new ComboboxItem(13, "드라이브 온도2 [°C]"));				// 드라이브 온도‎2
                    l1.Add(new ComboboxItem(14, "엔코더 온도 [°C]"));				// 엔코더 온도‎
                    l1.Add(new ComboboxItem(15, "홀센서 신호"));                      // 홀센서 신호‎
                    l1.Add(new ComboboxItem(16, "U상 전류 [A]"));					    // U 상 전류‎
                    l1.Add(new ComboboxItem(17, "V상 전류 [A]"));						// V 상 전류‎
                    l1.Add(new ComboboxItem(18, "W상 전류 [A]"));						// W 상 전류‎
                    l1.Add(new ComboboxItem(19, "실제 위치값 [UU]"));              // 실제 위치값‎
                    l1.Add(new ComboboxItem(20, "요구 위치값 [UU]"));              // 요구 위치값‎
                    l1.Add(new ComboboxItem(21, "위치 명령 속도 [rpm, mm/s]"));   // 위치 명령 속도‎
                    l1.Add(new ComboboxItem(22, "U상 홀센서 신호"));                           // U 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(23, "V상 홀센서 신호"));                           // V 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(24, "W상 홀센서 신호"));                           // W 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(25, "설정된 모터 위상각"));            // 설정된 모터 위상각‎
                    l1.Add(new ComboboxItem(26, "홀 위상각"));				        // 홀 위상각‎
                    l1.Add(new ComboboxItem(27, "전기각"));   

                    // The signal entries from 100 to 155 repeat the English labels and ids
                    // unchanged.
                    l1.Add(new ComboboxItem(100, "POT"));		                    // OT POSITIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(101, "NOT"));		                    // OT NEGATIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(102, "HOME"));		                    // Homing Position 
                    l1.Add(new ComboboxItem(103, "STOP"));                          // Stop S-on		
                    l1.Add(new ComboboxItem(104, "PCON"));                          // Pcon, Mode change	
                    l1.Add(new ComboboxItem(105, "GAIN"));                          // Gain adjustment                
                    l1.Add(new ComboboxItem(106, "P_CL"));		                    // P-PrimaryMask Current limit
                    l1.Add(new ComboboxItem(107, "N_CL"));		                    // N-PrimaryMask Current limit 
                    l1.Add(new ComboboxItem(108, "PROBE1"));		                // Probe Signal1               
                    l1.Add(new ComboboxItem(109, "PROBE2"));		                // Probe Signal2               
                    l1.Add(new ComboboxItem(110, "EMG"));		                    // Emergency Stop 
                    l1.Add(new ComboboxItem(111, "A_RST"));		                    // Alarm Reset	
                    l1.Add(new ComboboxItem(112, "SV_ON"));                         // SV ON


                    l1.Add(new ComboboxItem(116, "START"));		                    // START
                    l1.Add(new ComboboxItem(117, "PAUSE"));		                    // PAUSE
                    l1.Add(new ComboboxItem(118, "REGT"));		                    // REG TRIGGER START
                    l1.Add(new ComboboxItem(119, "HSTART"));		                // HOMING START	

                    l1.Add(new ComboboxItem(120, "ISEL0"));	                        // ISEL BIT SELECT 0	
                    l1.Add(new ComboboxItem(121, "ISEL1"));	                        // ISEL BIT SELECT 1	
                    l1.Add(new ComboboxItem(122, "ISEL2"));	                        // ISEL BIT SELECT 2	
                    l1.Add(new ComboboxItem(123, "ISEL3"));	                        // ISEL BIT SELECT 3	
                    l1.Add(new ComboboxItem(124, "ISEL4"));	                        // ISEL BIT SELECT 4	
                    l1.Add(new ComboboxItem(125, "ISEL5"));	                        // ISEL BIT SELECT 5

                    l1.Add(new ComboboxItem(126, "ABS_RQ"));		                // ABSOLUTE REQUEST
                    l1.Add(new ComboboxItem(127, "JSTART"));		                // JOG START	
                    l1.Add(new ComboboxItem(128, "JDIR"));		                    // JOG DIRECTION 
                    l1.Add(new ComboboxItem(129, "PCLR"));		                    // Position Deviation Reset	
                    l1.Add(new ComboboxItem(130, "AVOR"));		                    // Alarm Override	
                    l1.Add(new ComboboxItem(131, "INHIB"));		                    // PWM INHIBIT	
                    l1.Add(new ComboboxItem(132, "BRAKE"));		                    // Brake Release 
                    l1.Add(new ComboboxItem(133, "ALARM"));		                    // Trouble 
                    l1.Add(new ComboboxItem(134, "READY"));		                    // Servo Ready  		
                    l1.Add(new ComboboxItem(135, "ZSPD"));		                    // Zero Speed  	
                    l1.Add(new ComboboxItem(136, "INPOS1"));		                // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(137, "TLMT"));		                    // Torque Limit NG?
                    l1.Add(new ComboboxItem(138, "VLMT"));		                    // Speed Limit NG?
                    l1.Add(new ComboboxItem(139, "INSPD"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(140, "WARN"));		                    // Warning	
                    l1.Add(new ComboboxItem(141, "TGON"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(142, "INPOS2"));		                // Pcon, Mode change? 

                    l1.Add(new ComboboxItem(148, "ORG"));		                    // ORG 
                    l1.Add(new ComboboxItem(149, "EOS"));		                    // EOS 

                    l1.Add(new ComboboxItem(150, "IOUT0"));		                    // IOUT0		
                    l1.Add(new ComboboxItem(151, "IOUT1"));		                    // IOUT1		
                    l1.Add(new ComboboxItem(152, "IOUT2"));		                    // IOUT2		
                    l1.Add(new ComboboxItem(153, "IOUT3"));		                    // IOUT3		
                    l1.Add(new ComboboxItem(154, "IOUT4"));		                    // IOUT4		
                    l1.Add(new ComboboxItem(155, "IOUT5"));		                    // IOUT5		

                    // The ControlWord bits keep ids 164 to 179 here; only the label text is
                    // translated.
                    l1.Add(new ComboboxItem(164, "컨트롤워드.0"));	                // ControlWord.0		
                    l1.Add(new ComboboxItem(165, "컨트롤워드.1"));	                // ControlWord.1		
                    l1.Add(new ComboboxItem(166, "컨트롤워드.2"));	                // ControlWord.2		
                    l1.Add(new ComboboxItem(167, "컨트롤워드.3"));	                // ControlWord.3		
                    l1.Add(new ComboboxItem(168, "컨트롤워드.4"));	                // ControlWord.4		
                    l1.Add(new ComboboxItem(169, "컨트롤워드.5"));	                // ControlWord.5		
                    l1.Add(new ComboboxItem(170, "컨트롤워드.6"));	                // ControlWord.6		
                    l1.Add(new ComboboxItem(171, "컨트롤워드.7"));	                // ControlWord.7		
                    l1.Add(new ComboboxItem(172, "컨트롤워드.8"));	                // ControlWord.8		
                    l1.Add(new ComboboxItem(173, "컨트롤워드.9"));	                // ControlWord.9		
                    l1.Add(new ComboboxItem(174, "컨트롤워드.10"));	            // ControlWord.10		
                    l1.Add(new ComboboxItem(175, "컨트롤워드.11"));	            // ControlWord.11		
                    l1.Add(new ComboboxItem(176, "컨트롤워드.12"));	            // ControlWord.12		
                    l1.Add(new ComboboxItem(177, "컨트롤워드.13"));	            // ControlWord.13		
                    l1.Add(new ComboboxItem(178, "컨트롤워드.14"));	            // ControlWord.14		
                    l1.Add(new ComboboxItem(179, "컨트롤워드.15"));	            // ControlWord.15		

                    // The StatuslWord bits keep ids 180 to 195, as in the other languages, so a
                    // stored id selects the same bit whichever language built the list.
                    l1.Add(new ComboboxItem(180, "스테이스워드.0"));	                // StatuslWord.0		
                    l1.Add(new ComboboxItem(181, "스테이스워드.1"));	                // StatuslWord.1		
                    l1.Add(new ComboboxItem(182, "스테이스워드.2"));	                // StatuslWord.2		
                    l1.Add(new ComboboxItem(183, "스테이스워드.3"));	                // StatuslWord.3		
                    l1.Add(new ComboboxItem(184, "스테이스워드.4"));	                // StatuslWord.4		
                    l1.Add(new ComboboxItem(185, "스테이스워드.5"));	                // StatuslWord.5		
                    l1.Add(new ComboboxItem(186, "스테이스워드.6"));	                // StatuslWord.6		
                    l1.Add(new ComboboxItem(187, "스테이스워드.7"));	                // StatuslWord.7		
                    l1.Add(new ComboboxItem(188, "스테이스워드.8"));	                // StatuslWord.8		
                    l1.Add(new ComboboxItem(189, "스테이스워드.9"));	                // StatuslWord.9		
                    l1.Add(new ComboboxItem(190, "스테이스워드.10"));	            // StatuslWord.10		
                    l1.Add(new ComboboxItem(191, "스테이스워드.11"));	            // StatuslWord.11		
                    l1.Add(new ComboboxItem(192, "스테이스워드.12"));	            // StatuslWord.12		
                    l1.Add(new ComboboxItem(193, "스테이스워드.13"));	            // StatuslWord.13		
                    l1.Add(new ComboboxItem(194, "스테이스워드.14"));	            // StatuslWord.14		
                    l1.Add(new ComboboxItem(195, "스테이스워드.15"));	            // StatuslWord.15		

                    // The ch rule for the object monitors is the same as in the default branch,
                    // and these labels are not translated.
                    if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                    if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                    if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                    if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                    break;

                // Chinese labels replace only ids 0 to 27. The signal names and the ControlWord
                // and StatuslWord labels stay in English in this branch.
                case "zh-CN":

                    // In this branch both texts of id 255 stay in English, whether the list serves
                    // a channel source or a trigger source.
                    if (isChannelList)
                        l1.Add(new ComboboxItem(255, "Not Selected"));
                    else
                        l1.Add(new ComboboxItem(255, "Immediate Trigger"));

                    // Ids 0 to 27 keep the same order as in the other branches, so a selection
                    // made by position gives the same id in every language.
                    l1.Add(new ComboboxItem(0, "当前速度 [rpm, mm/s]"));			// 현재 속도
                    l1.Add(new ComboboxItem(1, "指令速度 [rpm, mm/s]"));       	    // 지령 속도‎
                    l1.Add(new ComboboxItem(2, "速度误差 [rpm, mm/s]"));		        // 속도 오차‎
                    l1.Add(new ComboboxItem(3, "当前扭矩 [%]"));      		        // 현재 토크‎
                    l1.Add(new ComboboxItem(4, "指令扭矩 [%]"));         			    // 지령 토크
                    l1.Add(new ComboboxItem(5, "位置误差 [pulse]"));			        // 위치 오차‎
                    l1.Add(new ComboboxItem(6, "累计超负载 [%]"));       // 누적 과부하‎
                    l1.Add(new ComboboxItem(7, "DC Link电压 [V]"));       // DC Link Voltage ‎
                    l1.Add(new ComboboxItem(8, "累计再生超负载 [%]")); 	// 누적 회생 과부하‎
                    l1.Add(new ComboboxItem(9, "编码器单圈数据 [pulse]"));		    // 엔코더 싱글턴 데이터‎
                    l1.Add(new ComboboxItem(10, "惯量比 [%]"));					    // 관성비‎
                    l1.Add(new ComboboxItem(11, "实际位置误差值 [UU]"));	    // 실제 위치 오차값‎
                    l1.Add(new ComboboxItem(12, "驱动温度1 [°C]"));				// 드라이브 온도‎ 1
                    l1.Add(new ComboboxItem(13, "驱动温度2 [°C]"));				// 드라이브 온도‎2
                    l1.Add(new ComboboxItem(14, "编码器温度 [°C]"));				// 엔코더 온도‎
                    l1.Add(new ComboboxItem(15, "hall传感器信号"));                      // 홀센서 신호‎
                    l1.Add(new ComboboxItem(16, "U相电流 [A]"));					    // U 상 전류‎
                    l1.Add(new ComboboxItem(17, "V相电流 [A]"));						// V 상 전류‎
                    l1.Add(new ComboboxItem(18, "W相电流 [A]"));						// W 상 전류‎
                    l1.Add(new ComboboxItem(19, "实际位置值 [UU]"));              // 실제 위치값‎
                    l1.Add(new ComboboxItem(20, "要求位置值 [UU]"));              // 요구 위치값‎
                    l1.Add(new ComboboxItem(21, "位置指令速度 [rpm, mm/s]"));   // 위치 명령 속도‎
                    l1.Add(new ComboboxItem(22, "U相hall传感器信号"));                           // U 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(23, "V相hall传感器信号"));                           // V 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(24, "W相hall传感器信号"));                           // W 상 홀센서 신호‎
                    l1.Add(new ComboboxItem(25, "设定的Hall相位角度"));            // 설정된 모터 위상각‎
                    l1.Add(new ComboboxItem(26, "Hall 相位角度"));				        // 홀 위상각‎
                    l1.Add(new ComboboxItem(27, "电气角"));     

                    l1.Add(new ComboboxItem(100, "POT"));		                    // OT POSITIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(101, "NOT"));		                    // OT NEGATIVE PrimaryMask LIMIT 
                    l1.Add(new ComboboxItem(102, "HOME"));		                    // Homing Position 
                    l1.Add(new ComboboxItem(103, "STOP"));                          // Stop S-on		
                    l1.Add(new ComboboxItem(104, "PCON"));                          // Pcon, Mode change	
                    l1.Add(new ComboboxItem(105, "GAIN"));                          // Gain adjustment                
                    l1.Add(new ComboboxItem(106, "P_CL"));		                    // P-PrimaryMask Current limit
                    l1.Add(new ComboboxItem(107, "N_CL"));		                    // N-PrimaryMask Current limit 
                    l1.Add(new ComboboxItem(108, "PROBE1"));		                // Probe Signal1               
                    l1.Add(new ComboboxItem(109, "PROBE2"));		                // Probe Signal2               
                    l1.Add(new ComboboxItem(110, "EMG"));		                    // Emergency Stop 
                    l1.Add(new ComboboxItem(111, "A_RST"));		                    // Alarm Reset	
                    l1.Add(new ComboboxItem(112, "SV_ON"));                         // SV ON


                    l1.Add(new ComboboxItem(116, "START"));		                    // START
                    l1.Add(new ComboboxItem(117, "PAUSE"));		                    // PAUSE
                    l1.Add(new ComboboxItem(118, "REGT"));		                    // REG TRIGGER START
                    l1.Add(new ComboboxItem(119, "HSTART"));		                // HOMING START	

                    l1.Add(new ComboboxItem(120, "ISEL0"));	                        // ISEL BIT SELECT 0	
                    l1.Add(new ComboboxItem(121, "ISEL1"));	                        // ISEL BIT SELECT 1	
                    l1.Add(new ComboboxItem(122, "ISEL2"));	                        // ISEL BIT SELECT 2	
                    l1.Add(new ComboboxItem(123, "ISEL3"));	                        // ISEL BIT SELECT 3	
                    l1.Add(new ComboboxItem(124, "ISEL4"));	                        // ISEL BIT SELECT 4	
                    l1.Add(new ComboboxItem(125, "ISEL5"));	                        // ISEL BIT SELECT 5

                    l1.Add(new ComboboxItem(126, "ABS_RQ"));		                // ABSOLUTE REQUEST
                    l1.Add(new ComboboxItem(127, "JSTART"));		                // JOG START	
                    l1.Add(new ComboboxItem(128, "JDIR"));		                    // JOG DIRECTION 
                    l1.Add(new ComboboxItem(129, "PCLR"));		                    // Position Deviation Reset	
                    l1.Add(new ComboboxItem(130, "AVOR"));		                    // Alarm Override	
                    l1.Add(new ComboboxItem(131, "INHIB"));		                    // PWM INHIBIT	
                    l1.Add(new ComboboxItem(132, "BRAKE"));		                    // Brake Release 
                    l1.Add(new ComboboxItem(133, "ALARM"));		                    // Trouble 
                    l1.Add(new ComboboxItem(134, "READY"));		                    // Servo Ready  		
                    l1.Add(new ComboboxItem(135, "ZSPD"));		                    // Zero Speed  	
                    l1.Add(new ComboboxItem(136, "INPOS1"));		                // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(137, "TLMT"));		                    // Torque Limit NG?
                    l1.Add(new ComboboxItem(138, "VLMT"));		                    // Speed Limit NG?
                    l1.Add(new ComboboxItem(139, "INSPD"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(140, "WARN"));		                    // Warning	
                    l1.Add(new ComboboxItem(141, "TGON"));		                    // Pcon, Mode change? 
                    l1.Add(new ComboboxItem(142, "INPOS2"));		                // Pcon, Mode change? 

                    l1.Add(new ComboboxItem(148, "ORG"));		                    // ORG 
                    l1.Add(new ComboboxItem(149, "EOS"));		                    // EOS 

                    l1.Add(new ComboboxItem(150, "IOUT0"));		                    // IOUT0		
                    l1.Add(new ComboboxItem(151, "IOUT1"));		                    // IOUT1		
                    l1.Add(new ComboboxItem(152, "IOUT2"));		                    // IOUT2		
                    l1.Add(new ComboboxItem(153, "IOUT3"));		                    // IOUT3		
                    l1.Add(new ComboboxItem(154, "IOUT4"));		                    // IOUT4		
                    l1.Add(new ComboboxItem(155, "IOUT5"));		                    // IOUT5		

                    // Unlike the Korean branch, the ControlWord and StatuslWord labels here are
                    // the English ones.
                    l1.Add(new ComboboxItem(164, "ControlWord.0"));	                // ControlWord.0		
                    l1.Add(new ComboboxItem(165, "ControlWord.1"));	                // ControlWord.1		
                    l1.Add(new ComboboxItem(166, "ControlWord.2"));	                // ControlWord.2		
                    l1.Add(new ComboboxItem(167, "ControlWord.3"));	                // ControlWord.3		
                    l1.Add(new ComboboxItem(168, "ControlWord.4"));	                // ControlWord.4		
                    l1.Add(new ComboboxItem(169, "ControlWord.5"));	                // ControlWord.5		
                    l1.Add(new ComboboxItem(170, "ControlWord.6"));	                // ControlWord.6		
                    l1.Add(new ComboboxItem(171, "ControlWord.7"));	                // ControlWord.7		
                    l1.Add(new ComboboxItem(172, "ControlWord.8"));	                // ControlWord.8		
                    l1.Add(new ComboboxItem(173, "ControlWord.9"));	                // ControlWord.9		
                    l1.Add(new ComboboxItem(174, "ControlWord.10"));	            // ControlWord.10		
                    l1.Add(new ComboboxItem(175, "ControlWord.11"));	            // ControlWord.11		
                    l1.Add(new ComboboxItem(176, "ControlWord.12"));	            // ControlWord.12		
                    l1.Add(new ComboboxItem(177, "ControlWord.13"));	            // ControlWord.13		
                    l1.Add(new ComboboxItem(178, "ControlWord.14"));	            // ControlWord.14		
                    l1.Add(new ComboboxItem(179, "ControlWord.15"));	            // ControlWord.15		

                    l1.Add(new ComboboxItem(180, "StatuslWord.0"));	                // StatuslWord.0		
                    l1.Add(new ComboboxItem(181, "StatuslWord.1"));	                // StatuslWord.1		
                    l1.Add(new ComboboxItem(182, "StatuslWord.2"));	                // StatuslWord.2		
                    l1.Add(new ComboboxItem(183, "StatuslWord.3"));	                // StatuslWord.3		
                    l1.Add(new ComboboxItem(184, "StatuslWord.4"));	                // StatuslWord.4		
                    l1.Add(new ComboboxItem(185, "StatuslWord.5"));	                // StatuslWord.5		
                    l1.Add(new ComboboxItem(186, "StatuslWord.6"));	                // StatuslWord.6		
                    l1.Add(new ComboboxItem(187, "StatuslWord.7"));	                // StatuslWord.7		
                    l1.Add(new ComboboxItem(188, "StatuslWord.8"));	                // StatuslWord.8		
                    l1.Add(new ComboboxItem(189, "StatuslWord.9"));	                // StatuslWord.9		
                    l1.Add(new ComboboxItem(190, "StatuslWord.10"));	            // StatuslWord.10		
                    l1.Add(new ComboboxItem(191, "StatuslWord.11"));	            // StatuslWord.11		
                    l1.Add(new ComboboxItem(192, "StatuslWord.12"));	            // StatuslWord.12		
                    l1.Add(new ComboboxItem(193, "StatuslWord.13"));	            // StatuslWord.13		
                    l1.Add(new ComboboxItem(194, "StatuslWord.14"));	            // StatuslWord.14		
                    l1.Add(new ComboboxItem(195, "StatuslWord.15"));	            // StatuslWord.15		


                    // Same ch rule for ids 250 to 253 as in the other two branches.
                    if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                    if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                    if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                    if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                    break;
            };

        }

        /// <summary>
        /// Moves every sample queued in dataLog into channel nChn's display series and FFT series,
        /// then redraws that channel's plot. The work is posted to the UI thread with
        /// Dispatcher.BeginInvoke, so this method returns before any sample is moved and the caller
        /// does not wait. The whole shared queue drains into the single channel nChn, so a second
        /// call queued right after finds nothing left unless new samples arrived in between.
        /// </summary>
        private void OnNewData_1(int nChn)
        {
            // Both locals are captured by the lambda. nXStart stays 0 and nFramesToAdd stays 2,
            // which fixes the extra-sample loop below at two tries per pass.
            uint nXStart = 0;
            int nFramesToAdd = 2;

            // UpdaterDelegate1 wraps a lambda with no parameters, hence the empty argument array
            // passed to BeginInvoke. The series and the plot are touched only inside this lambda,
            // on the thread that owns the control.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                // Records whether Monitor.Enter actually took the lock, so the finally block
                // releases it only when it is held. If Enter throws before acquiring, calling Exit
                // would throw SynchronizationLockException.
                bool loockTaken = false;
                try
                {
                    // lockObj is the same object ApplyCFG and OnNewData_5 lock, so this drain
                    // never interleaves with a configuration change or with the continuous-trace
                    // processing on that lock.
                    Monitor.Enter(lockObj, ref loockTaken);

                    // Updates on Plot[nChn] stay suspended for the whole drain and resume when the
                    // suspender is disposed at the end of the using block.
                    using (this.Plot[nChn].SuspendUpdates())
                    {
                        float sample;
                        // The loop runs until dataLog is empty. With an empty queue on entry
                        // nothing is appended, but the plot is still invalidated below.
                        while (this.dataLog.Count > 0)
                        {
                            // The while test has just seen a non-empty queue, and Dequeue returns
                            // the oldest sample, so points keep the order they were queued in.
                            sample = this.dataLog.Dequeue();
                            // The sample goes into the Channels row for nChn, at the index equal
                            // to the display series' current point count, which is the next free
                            // slot. With 10 points already plotted, for example, the sample lands
                            // in Channels[nChn, 10]. The second dimension of Channels must be
                            // larger than the most points the series will ever hold.
                            this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                            // The FFT series takes its x as baseTime times its own point count and
                            // reads Channels at that same count. The value just stored is
                            // therefore the one appended only while both series hold the same
                            // number of points.
                            this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                new double[] { 
                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count]
                         });
                            // Appended after the FFT series. The display series' count has not
                            // changed yet, so this reads back the slot written two lines above and
                            // places it at x = baseTime * count. The points are evenly spaced:
                            // with 10 points, the new one sits at 10 * baseTime.
                            this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                new double[] { 
                          this.Channels[nChn, this._dataSeries[nChn].Count], 
                     });

                            // Once the FFT series holds more than NUMBUFFERFFT points, each pass
                            // through the loop also takes up to two further samples. nXStart is 0,
                            // so nPoint equals j and the bound is nFramesToAdd, which is 2. The
                            // "Count > nPoint" test holds as soon as the series has at least 1 or 2
                            // points, so both extra samples are dequeued while the queue holds them.
                            if (((IDataSeries<double, double>)this._dataSeriesFFT[nChn]).Count > this.NUMBUFFERFFT)
                            {
                                // With NUMBUFFERFFT at 1000, the pass that brings the FFT series
                                // to 1001 points also fills slots 1001 and 1002. From then on a
                                // single pass can take three samples instead of one.
                                for (uint j = nXStart; j < nFramesToAdd; j++)
                                {
                                    uint nPoint = j + nXStart;
                                    if (((IDataSeries<double, double>)this._dataSeries[nChn]).Count > nPoint && this.dataLog.Count > 0)
                                    {
                                        // The queue check on the line above keeps this Dequeue
                                        // from running on an empty queue.
                                        sample = this.dataLog.Dequeue();

                                        // As in the outer loop, the slot index is read before
                                        // either append, so each extra sample lands at the index
                                        // the display series will give it, and both series grow by
                                        // one per sample.
                                        this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                                        this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                            new double[] { 
                                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count],
                                         });
                                        this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                            new double[] { 
                                         this.Channels[nChn, this._dataSeries[nChn].Count],
                                        });
                                    }
                                }
                            }

                        }


                        // Invalidation runs even when no sample was moved, so every call to this
                        // method ends in a redraw request for Plot[nChn].
                        Plot[nChn].InvalidateElement();
                    }



                }
                finally
                {
                    // Releases lockObj only if it was acquired. A failure inside the drain, such
                    // as an index beyond the bounds of Channels, still frees the lock for the
                    // other methods.
                    if (loockTaken)
                        Monitor.Exit(lockObj);
                }

            }),   new object[0]);
        }


        /// <summary>
        /// The same drain as OnNewData_1 for channel nChn, posted to the UI thread and holding
        /// lockObj. It differs only in reading Count on the series directly instead of through
        /// IDataSeries&lt;double, double&gt;.
        /// </summary>
        private void OnNewData_2(int nChn)
        {
            // nFramesToAdd limits the extra samples per pass to two, and they are taken only after
            // the FFT series has passed NUMBUFFERFFT points.
            uint nXStart = 0;
            int nFramesToAdd = 2;

            // Posting asynchronously means several OnNewData calls can wait on the dispatcher at
            // once. At equal priority they run one after another on the UI thread, in the order
            // they were posted.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                // Stays false until Monitor.Enter succeeds, which is what the finally block
                // checks.
                bool loockTaken = false;
                try
                {
                    // Acquiring through Monitor.Enter with a flag keeps the release in the finally
                    // block correct even if acquiring fails.
                    Monitor.Enter(lockObj, ref loockTaken);

                    // Suspending Plot[nChn] covers every append of this drain, including the extra
                    // samples taken in the inner loop.
                    using (this.Plot[nChn].SuspendUpdates())
                    {
                        float sample;
                        // The outer loop exits only when dataLog is empty; the inner loop below
                        // can empty it first, and the loop then ends on this test.
                        while (this.dataLog.Count > 0)
                        {
                            sample = this.dataLog.Dequeue();
                            // The slot index is the display series' count read before any append
                            // in this pass, so each sample has its own slot.
                            this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                            this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                new double[] {
                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count]
                         });
                            // The FFT series is one point ahead after the previous append, but the
                            // display count still names the slot written above, so this appends
                            // the new sample.
                            this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                new double[]{
                           this.Channels[nChn, this._dataSeries[nChn].Count], });

                            // The threshold is checked on the FFT series rather than the display
                            // series. While both grow together the two counts are equal and either
                            // gives the same result. Below NUMBUFFERFFT points, only one sample
                            // moves per pass.
                            if (this._dataSeriesFFT[nChn].Count > this.NUMBUFFERFFT)
                            {
                                // j is uint and nFramesToAdd is int, so the comparison widens both
                                // to long; j runs through 0 and 1.
                                for (uint j = nXStart; j < nFramesToAdd; j++)
                                {
                                    uint nPoint = j + nXStart;
                                    // Count > nPoint compares against 0 and then 1. Once the
                                    // threshold is passed the series is never that short, so in
                                    // practice only the queue check stops the extra read.
                                    if (this._dataSeries[nChn].Count > nPoint && this.dataLog.Count > 0)
                                    {
                                        sample = this.dataLog.Dequeue();

                                        // The extra sample takes the next slot exactly as in the
                                        // outer loop, keeping Channels and both series aligned
                                        // index for index.
                                        this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                                        this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                            new double[]{
                                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count],
                                         });
                                        this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                            new double[] {
                                         this.Channels[nChn, this._dataSeries[nChn].Count],
                                        });
                                    }
                                }
                            }

                        }
                        // The plot for nChn is invalidated once per drain, after every queued
                        // sample is in.
                        this.Plot[nChn].InvalidateElement();
                    }



                }
                finally
                {
                    // The lock is released in the finally block, so an exception in the drain does
                    // not leave lockObj held for ApplyCFG and the other drains.
                    if (loockTaken)
                        Monitor.Exit(lockObj);
                }
            }),  new object[0]);
        }


        /// <summary>
        /// The same drain again for channel nChn, in the same order of steps: dequeue, store in
        /// Channels, append to the FFT series, append to the display series, and take up to two
        /// extra samples once NUMBUFFERFFT is passed.
        /// </summary>
        private void OnNewData_3(int nChn)
        {
            uint nXStart = 0;
            int nFramesToAdd = 2;

            // The lambda captures nChn from this call, so the channel that is drained is the one
            // passed in, even though the work runs later.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                bool loockTaken = false;
                try
                {
                    // While the lock is held, ApplyCFG cannot clear the channel flags and
                    // OnNewData_5 cannot process its queues.
                    Monitor.Enter(lockObj, ref loockTaken);

                    // Every append below happens with Plot[nChn] suspended; the suspender is
                    // disposed after the invalidate call at the end of the block.
                    using (this.Plot[nChn].SuspendUpdates())
                    {
                        float sample;
                        // Nothing here bounds the number of samples, so a long queue is drained in
                        // one dispatcher operation on the UI thread.
                        while (this.dataLog.Count > 0)
                        {
                            sample = this.dataLog.Dequeue();
                            // A traced example: with both series at 5 points and baseTime 0.5, a
                            // sample of 3.2 is stored in Channels[nChn, 5], and each series then
                            // gets the point (2.5, 3.2).
                            this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                            this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                new double[] {
                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count]
                         });
                            // Reading Channels rather than sample gives the same value here,
                            // because the slot was written from sample with the same index.
                            this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                new double[]{
                           this.Channels[nChn, this._dataSeries[nChn].Count], });

                            // If NUMBUFFERFFT is 0 or negative, this test holds from the first
                            // sample on, and every pass takes up to three samples.
                            if (this._dataSeriesFFT[nChn].Count > this.NUMBUFFERFFT)
                            {
                                for (uint j = nXStart; j < nFramesToAdd; j++)
                                {
                                    uint nPoint = j + nXStart;
                                    // The extra read stops as soon as dataLog is empty, and the
                                    // outer while test then ends the drain without calling Dequeue
                                    // on an empty queue.
                                    if (this._dataSeries[nChn].Count > nPoint && this.dataLog.Count > 0)
                                    {
                                        sample = this.dataLog.Dequeue();

                                        // The display series' count names the slot here, as in the
                                        // outer loop, before either series grows.
                                        this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                                        this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                            new double[]{
                                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count],
                                         });
                                        this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                            new double[] {
                                         this.Channels[nChn, this._dataSeries[nChn].Count],
                                        });
                                    }
                                }
                            }

                        }



                        // Requests the redraw of this channel only, and only once, after the queue
                        // is empty.
                        Plot[nChn].InvalidateElement();
                    }

                }
                finally
                {
                    // Exit runs only on a lock this lambda took, matching the flag set by
                    // Monitor.Enter.
                    if (loockTaken)
                        Monitor.Exit(lockObj);
                }


            }),  new object[0]);
        }


        /// <summary>
        /// The fourth drain for channel nChn. All four OnNewData drains share dataLog, so the
        /// channel that gets the queued samples is the one whose queued call runs first on the UI
        /// thread.
        /// </summary>
        private void OnNewData_4(int nChn)
        {
            uint nXStart = 0;
            int nFramesToAdd = 2;

            // Nothing is read from dataLog until the dispatcher runs this lambda, so samples
            // queued after this call but before it runs are drained as well.
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                bool loockTaken = false;
                try
                {
                    // Taken before the plot is suspended and released after the using block has
                    // disposed the suspender, so the whole drain and its redraw request happen
                    // under the lock.
                    Monitor.Enter(lockObj, ref loockTaken);

                    // Suspension applies to Plot[nChn] only; the other channels' plots are not
                    // affected by this drain.
                    using (this.Plot[nChn].SuspendUpdates())
                    {
                        float sample;
                        // The outer loop moves one sample per pass until the FFT series passes
                        // NUMBUFFERFFT, and up to three per pass after that.
                        while (this.dataLog.Count > 0)
                        {
                            sample = this.dataLog.Dequeue();
                            // Writing Channels before either append keeps the row for nChn filled
                            // in the same order the series are.
                            this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                            this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                new double[] {
                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count]
                         });
                            // Both series use baseTime times their own count for x, so they share
                            // the same x values point for point while their counts match.
                            this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                new double[]{
                           this.Channels[nChn, this._dataSeries[nChn].Count], });

                            // Once the FFT series holds more than NUMBUFFERFFT points, the test
                            // stays true for the rest of the drain, because the series only grows
                            // here.
                            if (this._dataSeriesFFT[nChn].Count > this.NUMBUFFERFFT)
                            {
                                for (uint j = nXStart; j < nFramesToAdd; j++)
                                {
                                    uint nPoint = j + nXStart;
                                    // Count > nPoint only matters for a series with fewer than two
                                    // points, which cannot happen once the threshold has been
                                    // passed.
                                    if (this._dataSeries[nChn].Count > nPoint && this.dataLog.Count > 0)
                                    {
                                        // Taken only while the queue still holds a sample, so the
                                        // inner loop may take zero, one or two samples.
                                        sample = this.dataLog.Dequeue();

                                        this.Channels[nChn, this._dataSeries[nChn].Count] = sample;
                                        this._dataSeriesFFT[nChn].Append(this.baseTime * this._dataSeriesFFT[nChn].Count,
                                            new double[]{
                                            this.Channels[nChn, this._dataSeriesFFT[nChn].Count],
                                         });
                                        this._dataSeries[nChn].Append(this.baseTime * this._dataSeries[nChn].Count,
                                            new double[] {
                                         this.Channels[nChn, this._dataSeries[nChn].Count],
                                        });
                                    }
                                }
                            }

                        }


                        // One invalidate per drain, issued before the suspender is disposed.
                        Plot[nChn].InvalidateElement();
                    }

                }
                finally
                {
                    // Frees lockObj for ApplyCFG, OnNewData_5 and the other drains, whether the
                    // drain finished or threw.
                    if (loockTaken)
                        Monitor.Exit(lockObj);
                }

            }),   new object[0]);
        }

        /// <summary>
        /// Posts the continuous-trace processing to the UI thread. The four channel handlers run in
        /// order 0 to 3 inside one hold of lockObj, so neither the OnNewData drains nor ApplyCFG
        /// can run between them.
        /// </summary>
        private void OnNewData_5()
        {
            this.Dispatcher.BeginInvoke(new UpdaterDelegate1(() =>
            {
                lock (lockObj)
                {
                    // The continuous trace's per-channel queues (dataLogCh) are drained here, on the UI thread.
                    nProcessNewDataCh0();
                    nProcessNewDataCh1();
                    nProcessNewDataCh2();
                    nProcessNewDataCh3();
                    // The using block is empty, so Plot[4] is suspended and resumed at once. It
                    // still needs Plot to have at least five entries, or the indexing throws.
                    using (this.Plot[4].SuspendUpdates())
                    {
                    }
                }
            }), new object[0]);
        }

        /// <summary>
        /// Loads the triggered capture from dataLog into the charts, one channel at a time: each
        /// configured channel, in index order, takes the next NUMBUFFERFFT samples, and
        /// unconfigured channels take none. With channels 0 and 2 configured, NUMBUFFERFFT at 1000
        /// and 2000 samples queued, samples 1 to 1000 go to channel 0 and 1001 to 2000 go to
        /// channel 2. Unlike the OnNewData drains, this runs on the calling thread and does not
        /// take lockObj.
        /// </summary>
        private void RefreshTrigPointsAddPoints()
        {
            int nSample = 0;
            // The status shape turns light gray on both branches, before the queue is checked.
            this.TrigStatus.Fill = System.Windows.Media.Brushes.LightGray;

            // With nothing queued, the trigger is stopped and ResetDataTrace is not called, so
            // whatever the charts held before stays on screen.
            if (this.dataLog.Count == 0)
                SendCmdTriggerStop();
            else
            {
                // ResetDataTrace runs once, before any channel is filled, and only when samples
                // are waiting.
                ResetDataTrace();

                for (int j = 0; j < this.bIsCfgChConfigured.Length; j++)
                {
                    if (this.bIsCfgChConfigured[j])
                    {
                        // nSample is reset for each channel and incremented once per k, so it
                        // always equals k. Every channel's x values therefore run 0, baseTime, 2 *
                        // baseTime and so on.
                        nSample = 0;
                        // The loop always runs NUMBUFFERFFT times. If the queue empties early, the
                        // remaining iterations append nothing, so the last configured channels can
                        // end up shorter or empty. With 1500 samples in the example above, channel
                        // 2 would get only 500 points.
                        for (int k = 0; k < NUMBUFFERFFT; k++)
                        {
                            // Updates are suspended and resumed around each single sample rather
                            // than once per channel.
                            using (this.Plot[j].SuspendUpdates())
                            {
                                if (this.dataLog.Count > 0)
                                {
                                    // The sample is stored at index k of row j, the same index
                                    // whose x value baseTime * k it is plotted at.
                                    this.Channels[j, k] = this.dataLog.Dequeue();
                                    this._dataSeriesFFT[j].Append(this.baseTime * nSample, new double[] { this.Channels[j, k] });
                                    this._dataSeries[j].Append(this.baseTime * nSample, new double[] { this.Channels[j, k] });
                                }
                            }
                            nSample++;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Shows in txtTimeSpanX1 the time span covered by the x range, derived from the selected
        /// sampling-time index, and then sets NUMBUFFERFFT from txtRangeX1. The span is written
        /// with Convert.ToString, so its decimal separator follows the current culture.
        /// </summary>
        private void CalcuateTimeSpan()
        {
            // Index 0 of cbxSelectTrigCont selects the formula _xRangePlot * (sampling index + 5)
            // * 0.001. With _xRangePlot 1000 and sampling index 0 that is 1000 * 5 * 0.001 = 5,
            // and index 2 gives 7. With nothing selected (index -1) the factor is 4.
            if (this.cbxSelectTrigCont.SelectedIndex == 0)
            {
                this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * (this.cbxSamplingTime.SelectedIndex + 5) * 0.001)));
            }
            else
            {
              
                // The other mode divides by nCycle for sampling indexes 0 to 2. Multiplying by
                // 0.001 first makes the expression double, so the division is not integer
                // division: with _xRangePlot 1000 and nCycle 8, index 0 gives 1000 * 0.001 * 1 / 8
                // = 0.125. With nCycle 0 the double division yields an infinite value rather than
                // throwing.
                if (this.cbxSamplingTime.SelectedIndex == 0)
                {
                    this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * 0.001 * 1/this.nCycle)));

                }
                else if (this.cbxSamplingTime.SelectedIndex == 1)
                {
                    // Index 1 doubles the index-0 span: 1000 * 0.001 * 2 / 8 = 0.25 for the same
                    // inputs.
                    this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * 0.001 * 2 / this.nCycle)));

                }
                else if (this.cbxSamplingTime.SelectedIndex == 2)
                {
                    // At index 2 the multiplier is 4 when nCycle is 8, giving 1000 * 0.001 * 4 / 8
                    // = 0.5. For any other nCycle it is 3; with nCycle 4, for example, the span is
                    // 1000 * 0.001 * 3 / 4 = 0.75.
                    if (this.nCycle == 8)
                        this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * 0.001 * 4 / this.nCycle)));
                    else
                        this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * 0.001 * 3 / this.nCycle)));
                }
                else
                {
                    // From index 3 upward the span no longer depends on nCycle: index 3 gives 1000
                    // * 1 * 0.001 = 1 and index 4 gives 2. A selected index of -1 also lands here
                    // and gives a negative span, 1000 * -3 * 0.001 = -3.
                    this.txtTimeSpanX1.Text = (Convert.ToString(Convert.ToDouble(this._xRangePlot * (this.cbxSamplingTime.SelectedIndex - 2) * 0.001)));
                }

            }

            // Runs on every call, in either mode. Empty or non-numeric text throws
            // FormatException, and a value outside -32768 to 32767 throws OverflowException;
            // either way NUMBUFFERFFT stays unchanged while txtTimeSpanX1 has already been
            // updated. The new value becomes the FFT threshold in the OnNewData drains and the
            // per-channel sample count in RefreshTrigPointsAddPoints.
            NUMBUFFERFFT = Convert.ToInt16(txtRangeX1.tb.Text);
        }


        /// <summary>
        /// Rebuilds dataFile as text lines from the plotted series: a title line, then one line per
        /// point index holding "x y;" for each configured channel. Rows stop at the shortest
        /// configured series. With channel 0 holding 3 points and channel 2 holding 2, two data
        /// rows are written; at index 2 channel 0's pair is added, but channel 2 has no point, so
        /// the method returns without queuing that partial row.
        /// </summary>
        private void UpgradeListPointsFromCharts()
        {
            string _line = "";


            // Clear runs only when dataFile holds something; either way the queue is empty before
            // the title line goes in.
            if (this.dataFile.Count > 0) this.dataFile.Clear();

            int i = 0;
            // The loop stops one short of Plot.Length, so the last Plot never gets a title column.
            // It also reads bIsCfgChConfigured up to that index, so that array needs at least
            // Plot.Length - 1 entries.
            for (; i < this.Plot.Length - 1; i++)
            {
                if( this.bIsCfgChConfigured[i])
                    _line += this.Plot[i].ChartTitle + ";" ;
            }
            // The title line is queued even when it is empty, so dataFile holds at least one line
            // whenever this method returns normally.
            this.dataFile.Enqueue(_line);
            // With no configured channel the method ends here, and dataFile holds only the empty
            // title line.
            if (!this.bIsCfgChConfigured.Contains(true)) return;

            int j;
            // The loop has no end condition and exits only through the return below, when a
            // configured series runs out of points. At least one channel is configured here, so
            // that exit is always reached.
            for (j = 0; ; j++)
            {
                 _line =""; 
                for (int k = 0; k < bIsCfgChConfigured.Length; k++)
                {
                    if (this.bIsCfgChConfigured[k])
                    { 
                        if ( _dataSeries[k].Count > j)
                        {
                            // Each configured channel adds its x and y at index j, separated by a
                            // space and closed by ";". Convert.ToString formats both in the
                            // current culture.
                            _line += Convert.ToString(_dataSeries[k].XValues[j]) + " " + Convert.ToString(_dataSeries[k].YValues[j]) + ";";
                        }
                        else
                            return;
                    }
                }
                // A row is queued only after every configured channel has added its pair.
                this.dataFile.Enqueue(_line);
            }

        }

        /// <summary>
        /// Sends the monitor object configuration. Then, for mode 0 or 1 of cbxSelectTrigCont, it
        /// clears every channel's configured flag and sends the matching configuration command. Any
        /// other index, such as -1 with nothing selected, sends only the monitor object
        /// configuration and leaves the flags as they were.
        /// </summary>
        private void ApplyCFG()
        {
            // Sent first, outside lockObj, whatever the mode.
            SendMonObjectCFG();
            int index;

            if (this.cbxSelectTrigCont.SelectedIndex == 0)
            {
                // The flags are cleared and SendCmdCfg is sent under lockObj, so no drain holding
                // that lock runs while the flags are only partly cleared.
                lock (lockObj)
                {
                    for (index = 0; index < this.bIsCfgChConfigured.Length; index++)
                    {
                        // Until some code sets flags again, RefreshTrigPointsAddPoints moves no
                        // samples into the charts, and UpgradeListPointsFromCharts writes only an
                        // empty title line.
                        this.bIsCfgChConfigured[index] = false;
                    }
                    SendCmdCfg();
                }

            }
            else if (this.cbxSelectTrigCont.SelectedIndex == 1)
            {
                // The same clearing for mode 1, followed by SendCmdCfgTrig instead of SendCmdCfg.
                lock (lockObj)
                {
                    for (index = 0; index < this.bIsCfgChConfigured.Length; index++)
                    {
                        this.bIsCfgChConfigured[index] = false;
                    }
                    SendCmdCfgTrig();
                }
            }


        }

    }
}
