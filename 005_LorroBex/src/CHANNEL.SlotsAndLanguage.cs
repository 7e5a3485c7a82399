/*
 * Sets up a channel settings form for slot-based devices. LoadSlotNames builds the slot list
 * (three fixed entries plus every non-empty hardware slot), and the selected list position picks
 * an STypes entry. ChannelCount and LoadChannelNumber turn that entry into visible channel
 * buttons, sixteen per page. The Configure methods set input kinds and limits on each page's
 * fields, and ChangeLang fills labels and option lists from Turkish/English string pairs passed to
 * TUtils.Lang. Both Init overloads must run after the constructor, and AssignButtons and
 * LoadSlotNames must run before any code that reads Channels or indexes STypes with cmbSlot.Value.
 */
using ZalroVik;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Media;

namespace LorroBex
{
    public partial class CHANNEL : Form
    {
        /// <summary>
        /// Sets up the recording fields as option pickers. Sampling and filter are only enabled
        /// when recording is set to a non-zero option. ChangeLang puts OFF at index 0 and ON at
        /// index 1, so both stay disabled until ON is chosen.
        /// </summary>
        private void ConfigureRecordingPage()
        {
            this.textAINRecording.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
            this.textAINSampling.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
            this.textAINFilter.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
            // Reads the current recording value, so this has to run after that value has been
            // loaded. Otherwise the enabled state reflects the control's previous value.
            this.textAINSampling.Enabled = this.textAINRecording.Value > 0;
            this.textAINFilter.Enabled = this.textAINRecording.Value > 0;  

        }
        /// <summary>
        /// Sets text limits for the digital input name (12), description (50) and on/off messages
        /// (100 each). It also sets the recording fields, leaving the filter picker always disabled
        /// on this page, unlike ConfigureRecordingPage.
        /// </summary>
        private void ConfigureInputPage()
        {            
            this.textDINName.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDINName.MaxLen  = 12;
            this.textDINDesc.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDINDesc.MaxLen  = 50;  
            this.textDINOffMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDINOffMessage.MaxLen = 100;
            this.textDINOnMessage.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textDINOnMessage.MaxLen  = 100;
            
            this.textAINRecording.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
            this.textAINSampling.KType = ZalroVik.KeyTextButton.TKeyType.KeyOptions;
            // Same rule as ConfigureRecordingPage: sampling is editable only when recording is at
            // index 1 (ON). The filter is forced off here whatever recording is set to.
            this.textAINSampling.Enabled = this.textAINRecording.Value > 0;
            this.textAINFilter.Enabled = false;  
        }
        /// <summary>
        /// Sets up the relay/output page. Five source pickers accept only digital sources from any
        /// IO and any record status, and the PWM source picker accepts analog sources. The PWM
        /// period is a whole number from 1 to 120, shown with the seconds unit label from
        /// ChangeLang.
        /// </summary>
        private void ConfigureRelayOutputPage()
        {            
            this.textRelayName.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRelayName.MaxLen = 12;
            this.textRelayDesc.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRelayDesc.MaxLen  = 50;
            this.textRelayOffMessage.KType = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRelayOffMessage.MaxLen = 100;
            this.textRelayOnMessage.KType   = ZalroVik.KeyTextButton.TKeyType.KeyAlpha;
            this.textRelayOnMessage.MaxLen  = 100;

            // The five source pickers get identical settings. A new picker added here needs the
            // same four assignments, or it falls back to whatever defaults the control has.
            this.textRelaySource1.KType      = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelaySource1.DA         = ZalroVik.TDAType.srcDIGITAL;
            this.textRelaySource1.IO         = ZalroVik.TIOType.srcIOANY;
            this.textRelaySource1.Rec        = ZalroVik.TRecordStatus.recANY;
            this.textRelaySource2.KType      = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelaySource2.DA         = ZalroVik.TDAType.srcDIGITAL;
            this.textRelaySource2.IO         = ZalroVik.TIOType.srcIOANY;
            this.textRelaySource2.Rec        = ZalroVik.TRecordStatus.recANY;
            this.textRelaySource3.KType      = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelaySource3.DA         = ZalroVik.TDAType.srcDIGITAL;
            this.textRelaySource3.IO         = ZalroVik.TIOType.srcIOANY;
            this.textRelaySource3.Rec        = ZalroVik.TRecordStatus.recANY;
            this.textRelaySource4.KType      = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelaySource4.DA         = ZalroVik.TDAType.srcDIGITAL;
            this.textRelaySource4.IO         = ZalroVik.TIOType.srcIOANY;
            this.textRelaySource4.Rec        = ZalroVik.TRecordStatus.recANY;
            this.textRelaySource5.KType      = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelaySource5.DA         = ZalroVik.TDAType.srcDIGITAL;
            this.textRelaySource5.IO         = ZalroVik.TIOType.srcIOANY;
            this.textRelaySource5.Rec        = ZalroVik.TRecordStatus.recANY;

            // MinValue and MaxValue bound what can be keyed in. For example, 0 or 121 falls
            // outside the 1 to 120 range.
            this.textRelayPeriod.KType   = ZalroVik.KeyTextButton.TKeyType.KeyNumeric;
            this.textRelayPeriod.MinValue = 1;
            this.textRelayPeriod.MaxValue = 120;
            this.textRelayPeriod.DP = 0;
            this.textRelayPWMSource.KType = ZalroVik.KeyTextButton.TKeyType.KeySource;
            this.textRelayPWMSource.DA    = ZalroVik.TDAType.srcANALOG;
            this.textRelayPWMSource.IO    = ZalroVik.TIOType.srcIOANY;
            this.textRelayPWMSource.Rec   = ZalroVik.TRecordStatus.recANY;
            // Indexes STypes with the combo's current position, so LoadSlotNames must already have
            // filled STypes and the position must be in range. Only slots of type cRELAY enable
            // the PWM source.
            this.textRelayPWMSource.Enabled  = this.STypes[this.cmbSlot.Value].Type == LorroBex.TSlotType.cRELAY;
            // The period is editable only when three things hold: the slot is a relay slot, the
            // PWM source has a channel number of zero or more, and that source is not of type
            // cPREV. For example, a relay slot with no PWM source picked (negative channel number)
            // keeps the period disabled.
            this.textRelayPeriod.Enabled     = (this.STypes[this.cmbSlot.Value].Type == LorroBex.TSlotType.cRELAY)
                                               && (this.textRelayPWMSource.Source.CNo >= 0)
                                               && (this.textRelayPWMSource.Source.Type != ZalroVik.TSourceType.cPREV);
        }
        /// <summary>
        /// Rebuilds the six option labels for the type picker. Clearing first keeps repeated calls
        /// from piling up duplicates. Each option's position in the list is the index the picker's
        /// Value refers to, so reordering these lines changes what a stored value means.
        /// </summary>
        private void LoadCJType()
        {         
            this.textAINCJType.Options.Clear();
            this.textAINCJType.Options.Add(TUtils.Lang("YOK","DISABLED"));
            this.textAINCJType.Options.Add(TUtils.Lang("SABİT","CONSTANT"));            
            this.textAINCJType.Options.Add(TUtils.Lang("REZERVE","REZERVED"));
            this.textAINCJType.Options.Add(TUtils.Lang("HARİCİ","EXTERNAL"));
            this.textAINCJType.Options.Add(TUtils.Lang("KANAL CJ","CHANNEL CJ"));
            this.textAINCJType.Options.Add(TUtils.Lang("KANAL","CHANNEL"));
        }
        /// <summary>
        /// Applies Turkish/English texts to every page of the form. It clears each option list
        /// before refilling it, so it can run again without duplicating entries. Option order sets
        /// the index each picker's Value maps to.
        /// </summary>
        private void ChangeLang()
        {
            // A stays null for the three fixed entries (slot -1) and when STypes is empty. In that
            // case the linearization list is not reloaded below.
            TAINSource A = null;
            if (this.STypes.Count  > 0) 
                if (this.STypes[this.cmbSlot.Value].Slot >= 0)
                    A = TDevMan.Param.Slot[this.STypes[this.cmbSlot.Value].Slot].AIN[0];
            //
            this.Text = TUtils.Lang("SLOT KANALLARI","SLOT CHANNELS");
            // DIGITAL INPUT PAGE
            this.tabDigitalInput.Text     = TUtils.Lang("Giriş","Input");
            // Set again in the logging section further down with the same pair, so whichever runs
            // last decides the tab text.
            this.tabRecord.Text = TUtils.Lang("Kayıt", "Recording");
            this.lblDINName.Text          = TUtils.Lang("Adı","Name");
            this.lblDINDesc.Text          = TUtils.Lang("Tanım","Description");
            this.lblDINOffMessage.Text    = TUtils.Lang("Off Mesajı","Off Message");
            this.lblDINOnMessage.Text     = TUtils.Lang("On Mesajı","On Message");
            this.lblAINRecording.Text = TUtils.Lang("Aktif","Enable");
            // OFF must stay at index 0 and ON at index 1, because the Configure methods treat any
            // Value above 0 as enabled.
            this.textAINRecording.Options.Clear();
            this.textAINRecording.Options.Add("OFF");
            this.textAINRecording.Options.Add("ON");
            this.lblAINSampling.Text = TUtils.Lang("Kayıt Aralığı","Recording Interval");
            this.textAINSampling.Options.Clear();
            // Nine intervals, indexed 0 to 8 in this order. The logging section below clears and
            // rebuilds this same list.
            this.textAINSampling.Options.Add(TUtils.Lang("100 milisaniye","100 milisecond"));
            this.textAINSampling.Options.Add(TUtils.Lang("500 milisaniye","500 milisecond"));
            this.textAINSampling.Options.Add(TUtils.Lang("1 saniye","1 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("2 saniye","2 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("5 saniye","5 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("10 saniye","10 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("15 saniye","15 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("30 saniye","30 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("1 dakika","1 minute"));
            // DIGITAL RELAY PAGE
            this.tabRelay.Text     = TUtils.Lang("Çıkış","Output");
            this.lblRelayName.Text       = TUtils.Lang("Adı","Name");
            this.lblRelayDesc.Text       = TUtils.Lang("Tanım","Description");
            this.lblRelayOffMessage.Text = TUtils.Lang("Off Mesajı","Off Message");
            this.lblRelayOnMessage.Text  = TUtils.Lang("On Mesajı","On Message");
            this.lblRelaySource1.Text    = TUtils.Lang("Kaynak 1","Source 1");
            this.lblRelaySource2.Text    = TUtils.Lang("Kaynak 2","Source 2");
            this.lblRelaySource3.Text    = TUtils.Lang("Kaynak 3","Source 3");
            this.lblRelaySource4.Text    = TUtils.Lang("Kaynak 4","Source 4");
            this.lblRelaySource5.Text    = TUtils.Lang("Kaynak 5","Source 5");
            this.lblRelayPeriod.Text     = TUtils.Lang("PWM Periyod","PWM Period");
            this.lblPeriodUnit.Text      = TUtils.Lang("saniye","second(s)");
            this.lblRelayPWMSource.Text  = TUtils.Lang("PWM Kaynak","PWM Source");
            this.lblPWMUnit.Text         = TUtils.Lang("%","%");
            // ANALOG INPUT CHANNELS
            this.tabAINInput.Text                 = TUtils.Lang("Giriş","Input");
            this.lblAINName.Text                 = TUtils.Lang("Adı","Name");
            this.lblAINDesc.Text                 = TUtils.Lang("Tanım","Description");
            this.lblAINInput.Text                = TUtils.Lang("Giriş Tipi","Input Type");
            // Six input types at indexes 0 to 5. The current index is passed to LoadLinz just
            // below, so reordering these would change which linearization set is loaded.
            this.textAINInput.Options.Clear();
            this.textAINInput.Options.Add(TUtils.Lang("Termokupl","Thermocouple"));
            this.textAINInput.Options.Add(TUtils.Lang("Rezistans Termometre","Resistance Thermometer"));
            this.textAINInput.Options.Add(TUtils.Lang("Ohm","Ohm"));
            this.textAINInput.Options.Add(TUtils.Lang("Milivolt","Milivolt"));
            this.textAINInput.Options.Add(TUtils.Lang("Miliamper","Miliamper"));
            this.textAINInput.Options.Add(TUtils.Lang("Volt","Volt"));
            this.lblAINRangeLow.Text             = TUtils.Lang("Min. Giriş", "Range Low");
            this.lblAINRangeHigh.Text            = TUtils.Lang("Maks. Giriş", "Range High");
            // Thermocouple linerizations            
            this.lblAINLinz.Text          = TUtils.Lang("Lineerleyici","Lineerization");                
            // Runs only when the selected entry is a hardware slot. It uses the slot's first
            // analog input and the currently selected input type index.
            if (A != null) LoadLinz(textAINInput.Value, A);
            this.lblAINDP.Text                   = TUtils.Lang("Noktanın Yeri", "Decimal P.");            
            // Four formats with 0 to 3 digits after the point. Each option's index equals its
            // number of decimals.
            this.textAINDP.Options.Clear();
            this.textAINDP.Options.Add("0");
            this.textAINDP.Options.Add("0.0");
            this.textAINDP.Options.Add("0.00");
            this.textAINDP.Options.Add("0.000");
            this.lblAINZero.Text                 = TUtils.Lang("Zero","Zero");
            this.lblAINSpan.Text                 = TUtils.Lang("Span","Span");
            this.lblAINSbrk.Text             = TUtils.Lang("Sensör Kopuk", "Sensor Break");
            // Two choices: index 0 is SET LOW and index 1 is SET HIGH.
            this.textAINSbrk.Options.Clear();
            this.textAINSbrk.Options.Add(TUtils.Lang("SET LOW","SET LOW"));
            this.textAINSbrk.Options.Add(TUtils.Lang("SET HIGH","SET HIGH"));
            this.lblAINShift.Text                = TUtils.Lang("Shift Değeri","Shift Value");
            this.lblAINUnit.Text                 = TUtils.Lang("Birim","Unit");
            this.lblAINCJType.Text              = TUtils.Lang("CJ Tipi","CJ Type");
            this.lblAINCJTemp.Text               = TUtils.Lang("CJ Sıcaklık","CJ Temp.");
            this.lblAINCJSource.Text            = TUtils.Lang("CJ Kaynak","CJ Source");
            // ANALOG INPUT ALARM 1
            this.tabAlarm1.Text = TUtils.Lang("Alarm 1","Alarm 1");
            this.lblAINALR1Name.Text            = TUtils.Lang("Adı","Name");
            this.lblAINALR1Type.Text            = TUtils.Lang("Tip","Type");
            // Five alarm types at indexes 0 to 4, with OFF at 0. The Alarm 2 list below uses the
            // same order.
            this.textAINALR1Type.Options.Clear();
            this.textAINALR1Type.Options.Add("OFF");
            this.textAINALR1Type.Options.Add("LOW");
            this.textAINALR1Type.Options.Add("HIGH");
            this.textAINALR1Type.Options.Add("SLOW RATE");
            this.textAINALR1Type.Options.Add("FAST RATE");
            this.lblAINALR1Set.Text             = TUtils.Lang("Set","Set");
            this.lblAINALR1Hys.Text             = TUtils.Lang("Histerezis","Hysteresis");
            this.lblAINALR1Latch.Text           = TUtils.Lang("Kilit Aktif", "Latch Enable");
            // OFF at 0 and ON at 1, matching the other on/off pickers.
            this.textAINALR1Latch.Options.Clear();
            this.textAINALR1Latch.Options.Add("OFF");
            this.textAINALR1Latch.Options.Add("ON");            
            this.lblAINALR1Delay.Text           = TUtils.Lang("Gecikme","Delay");
            this.lblAINALR1DelayUnit.Text       = TUtils.Lang("saniye","second(s)");
            this.lblAINALR1DerivationTime.Text  = TUtils.Lang("Türev Zamanı","Derivation Time");
            this.lblAINALR1DerivationTimeUnit.Text = TUtils.Lang("saniye","second(s)");
            this.lblAINALR1Filter.Text          = TUtils.Lang("Filtre","Filter");
            this.lblAINALR1FilterUnit.Text      = TUtils.Lang("örnek","sample(s)");
            this.lblAINALR1Off.Text             = TUtils.Lang("Off Mesajı","Off Message");
            this.lblAINALR1On.Text              = TUtils.Lang("On Mesajı","On Message");
            // ANALOG INPUT ALARM 2
            this.tabAlarm2.Text = TUtils.Lang("Alarm 2","Alarm 2");
            this.lblAINALR2Name.Text            = TUtils.Lang("Adı","Name");
            this.lblAINALR2Type.Text            = TUtils.Lang("Tip","Type");
            // Kept in the same order as the Alarm 1 list, so an index means the same type for both
            // alarms.
            this.textAINALR2Type.Options.Clear();
            this.textAINALR2Type.Options.Add("OFF");
            this.textAINALR2Type.Options.Add("LOW");
            this.textAINALR2Type.Options.Add("HIGH");
            this.textAINALR2Type.Options.Add("SLOW RATE");
            this.textAINALR2Type.Options.Add("FAST RATE");
            this.lblAINALR2Set.Text             = TUtils.Lang("Set","Set");
            this.lblAINALR2Hys.Text             = TUtils.Lang("Histerezis","Hysteresis");
            this.lblAINALR2Latch.Text           = TUtils.Lang("Kilit Aktif", "Latch Enable");
            this.textAINALR2Latch.Options.Clear();
            this.textAINALR2Latch.Options.Add("OFF");
            this.textAINALR2Latch.Options.Add("ON");
            this.lblAINALR2Delay.Text           = TUtils.Lang("Gecikme","Delay");
            this.lblAINALR2DelayUnit.Text       = TUtils.Lang("saniye","second(s)");
            this.lblAINALR2DerivationTime.Text  = TUtils.Lang("Türev Zamanı","Derivation Time");
            this.lblAINALR2DerivationTimeUnit.Text = TUtils.Lang("saniye","second(s)");
            this.lblAINALR2Filter.Text          = TUtils.Lang("Filtre","Filter");
            this.lblAINALR2FilterUnit.Text      = TUtils.Lang("örnek","sample(s)");
            this.lblAINALR2Off.Text             = TUtils.Lang("Off Mesajı","Off Message");
            this.lblAINALR2On.Text              = TUtils.Lang("On Mesajı","On Message");
            // ANALOG INPUT TOTALIZER
            this.tabTotal.Text = TUtils.Lang("Toplayıcı", "Totalizer");
            this.lblAINTOTName.Text         = TUtils.Lang("Adı","Name");
            this.lblAINTOTEnable.Text       = TUtils.Lang("Aktif","Enable");
            // OFF at 0 and ON at 1.
            this.textAINTOTEnable.Options.Clear();
            this.textAINTOTEnable.Options.Add("OFF");
            this.textAINTOTEnable.Options.Add("ON");
            this.lblAINTOTPeriod.Text       = TUtils.Lang("Örnekleme","Sampling");
            // Three sampling bases at indexes 0 to 2: second, minute, hour.
            this.textAINTOTPeriod.Options.Clear();
            this.textAINTOTPeriod.Options.Add(TUtils.Lang("Saniye","Second"));
            this.textAINTOTPeriod.Options.Add(TUtils.Lang("Dakika","Minute"));
            this.textAINTOTPeriod.Options.Add(TUtils.Lang("Saat","Hour"));
            this.lblAINTOTCutoff.Text       = TUtils.Lang("Kesim","Cutoff");
            this.lblAINTOTUnit.Text         = TUtils.Lang("Birim","Unit");
            this.lblAINTOTLogSource.Text    = TUtils.Lang("Kayıt Kaynağı","Log Source");
            this.lblAINTOTResetSource.Text  = TUtils.Lang("Reset Kaynağı","Reset Source");
            // ANALOG INPUT LOGGING
            this.tabRecord.Text = TUtils.Lang("Kayıt","Recording");
            this.lblAINRecording.Text = TUtils.Lang("Aktif","Enable");
            this.textAINRecording.Options.Clear();
            this.textAINRecording.Options.Add("OFF");
            this.textAINRecording.Options.Add("ON");
            this.lblAINSampling.Text = TUtils.Lang("Örnekleme","Sampling");
            this.textAINSampling.Options.Clear();
            this.textAINSampling.Options.Add(TUtils.Lang("100 milisaniye","100 milisecond"));
            this.textAINSampling.Options.Add(TUtils.Lang("500 milisaniye","500 milisecond"));
            this.textAINSampling.Options.Add(TUtils.Lang("1 saniye","1 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("2 saniye","2 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("5 saniye","5 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("10 saniye","10 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("15 saniye","15 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("30 saniye","30 second"));
            this.textAINSampling.Options.Add(TUtils.Lang("1 dakika", "1 minute"));
            this.lblAINFilter.Text = TUtils.Lang("Filtre","Filter");
            // Four filter modes at indexes 0 to 3. This list is filled only here.
            this.textAINFilter.Options.Clear();
            this.textAINFilter.Options.Add(TUtils.Lang("Anlık", "Instantaneous"));
            this.textAINFilter.Options.Add(TUtils.Lang("Ortalama", "Average"));
            this.textAINFilter.Options.Add(TUtils.Lang("Minimum", "Minimum"));
            this.textAINFilter.Options.Add(TUtils.Lang("Maksimum", "Maximum"));
            // BUTTONS
            this.comSave.Text  = TUtils.Lang("KAYDET","SAVE");
            this.comCancel.Text  = TUtils.Lang("KAPAT","CLOSE");
            // MODBUS INPUT
            this.tabModbusInput.Text = TUtils.Lang("MODBUS Giriş", "MODBUS Input");
            this.lblMDBName.Text          = TUtils.Lang("Adı","Name");
            this.lblMDBDesc.Text          = TUtils.Lang("Tanım","Description");
            this.lblMDBConnection.Text    = TUtils.Lang("Bağlantı","Connection");
            // Three connection kinds: OFF at 0, TCP at 1, RS-485 at 2.
            this.textMDBConnection.Options.Clear();
            this.textMDBConnection.Options.Add("OFF");
            this.textMDBConnection.Options.Add("TCP");
            this.textMDBConnection.Options.Add("RS-485");
            this.lblMDBDeviceAddress.Text = TUtils.Lang("Adres","Address");
            this.lblMDBIPAddress.Text     = TUtils.Lang("IP Adresi","IP Address");
            this.lblMDBRegAddress.Text    = TUtils.Lang("Reg. Bas. Adr.","Reg. Start Adr.");
            this.lblMDBFunction.Text      = TUtils.Lang("Fonksiyon","Function");
            this.lblMDBRegCount.Text      = TUtils.Lang("Reg. Sayısı","Reg. Count");
            this.lblMDBRegIndex.Text      = TUtils.Lang("Index","Index");
            this.lblMDBRegType.Text       = TUtils.Lang("Reg. Tipi","Reg. Type");
            // Seven register types at indexes 0 to 6, from signed 2-byte up to 4-byte float. Only
            // the float entry is a fixed string without a Turkish pair.
            this.textMDBRegType.Options.Clear();
            this.textMDBRegType.Options.Add(TUtils.Lang("Short (2 Byte İşaretli)","Short (Signed 2 Byte)"));
            this.textMDBRegType.Options.Add(TUtils.Lang("Short (2 Byte İşaretsiz)","Short (Unsigned 2 Byte)"));
            this.textMDBRegType.Options.Add(TUtils.Lang("Integer (4 Byte İşaretli)", "Integer (Signed 4 Byte)"));
            this.textMDBRegType.Options.Add(TUtils.Lang("Integer (4 Byte İşaretsiz)", "Integer (Unsigned 4 Byte)"));
            this.textMDBRegType.Options.Add(TUtils.Lang("Long (8 Byte İşaretli)", "Long (Signed 8 Byte)"));
            this.textMDBRegType.Options.Add(TUtils.Lang("Long (8 Byte İşaretsiz)", "Long (Unsigned 8 Byte)"));
            this.textMDBRegType.Options.Add("Float(4 Byte)");
            
            this.lblMDBDP.Text               = TUtils.Lang("Noktanın Yeri", "Decimal P.");            
            // Two function codes, "03" at index 0 and "04" at index 1. The index, not the text, is
            // what the picker's Value holds.
            this.textMDBFunction.Options.Clear();
            this.textMDBFunction.Options.Add("03");
            this.textMDBFunction.Options.Add("04");
            this.textMDBDP.Options.Clear();
            this.textMDBDP.Options.Add("0");
            this.textMDBDP.Options.Add("0.0");
            this.textMDBDP.Options.Add("0.00");
            this.textMDBDP.Options.Add("0.000");
            this.lblMDBFaultValue.Text       = TUtils.Lang("Arıza Değeri","Fault Value");
            this.lblMDBUnit.Text             = TUtils.Lang("Birim","Unit");
            // MATH D
            this.tabMathDigital.Text     = TUtils.Lang("MATH D", "MATH D");
            this.lblMATHDName.Text     = TUtils.Lang("Adı", "Name");
            this.lblMATHDDesc.Text     = TUtils.Lang("Tanım", "Description");
            this.lblMATHDOffMessage.Text  = TUtils.Lang("Off Mesajı", "Off Message");
            this.lblMATHDOnMessage.Text   = TUtils.Lang("On Mesajı", "On Message");
            this.lblMATHDEqu.Text    = TUtils.Lang("Eşitlik", "Equation");
            // MATH A
            this.tabMathAnalog.Text     = TUtils.Lang("MATH A", "MATH A");
            this.lblMATHAName.Text     = TUtils.Lang("Adı","Name");
            this.lblMATHADesc.Text     = TUtils.Lang("Tanım","Description");
            this.lblMATHAEquation.Text    = TUtils.Lang("Eşitlik","Equation");
            this.lblMATHADP.Text               = TUtils.Lang("Noktanın Yeri", "Decimal P.");
            // Same four-format list as the analog input and MODBUS pages, so index equals the
            // number of decimals.
            this.textMATHADP.Options.Clear();
            this.textMATHADP.Options.Add("0");
            this.textMATHADP.Options.Add("0.0");
            this.textMATHADP.Options.Add("0.00");
            this.textMATHADP.Options.Add("0.000");
            this.lblMATHAFaultValue.Text       = TUtils.Lang("Arıza Değeri","Fault Value");
            this.lblMATHAUnit.Text             = TUtils.Lang("Birim","Unit");
            // ANALOG OUTPUT
            this.tabAOUT.Text    = TUtils.Lang("Çıkış","Output");
            this.lblAOUTName.Text              = TUtils.Lang("Adı","Name");
            this.lblAOUTDesc.Text              = TUtils.Lang("Tanım","Description");
            this.lblAOUTSource.Text            = TUtils.Lang("Kaynak","Source");
            this.lblAOUTType.Text              = TUtils.Lang("Tip","Type");
            // Two output types: mA at index 0, V at index 1.
            this.textAOUTType.Options.Clear();
            this.textAOUTType.Options.Add(TUtils.Lang("mA", "mA"));
            this.textAOUTType.Options.Add(TUtils.Lang("V", "V"));
            this.lblAOUTMin.Text               = TUtils.Lang("Min","Min");
            this.lblAOUTMax.Text               = TUtils.Lang("Max","Max");
            this.lblAOUTZero.Text              = TUtils.Lang("Zero","Zero");
            this.lblAOUTSpan.Text              = TUtils.Lang("Span","Span");
            this.lblAOUTFaultValue.Text        = TUtils.Lang("Arıza Değeri","Fault Value");
        }

        /// <summary>
        /// One entry per slot combo option, in the same order, so cmbSlot.Value is used directly as
        /// an index here. The first three entries use slot -1. The rest carry their hardware slot
        /// index 0 to 3.
        /// </summary>
        private List<TSlotItem>         STypes = new List<TSlotItem>();
        /// <summary>
        /// Eleven flags, all false when the form is created.
        /// </summary>
        public  Boolean[]               TabLoaded = new bool[11];
        /// <summary>
        /// InitializeComponent has to come first so the designer controls exist before
        /// CreateObjects runs.
        /// </summary>
        public CHANNEL()
        {
            this.InitializeComponent();
            this.CreateObjects();                                        
        }

        /// <summary>
        /// Opens the form on slot list position S. The buttons and slot list are set up before S is
        /// applied, because the list must exist for S to index it. LoadSlot runs before ChangeLang,
        /// so ChangeLang sees the selected slot when it looks up that slot's first analog input.
        /// </summary>
        public void Init(int S)
        {
            this.AssignButtons();
            this.LoadSlotNames();
            this.cmbSlot.Value = S;            
            LoadSlot();
            this.ChangeLang();
        }
        /// <summary>
        /// Opens the form without a requested slot. If any hardware slot was found (more than the
        /// three fixed options), it selects position 3, the first hardware slot. Otherwise it falls
        /// back to position 0, the MODBUS entry.
        /// </summary>
        public void Init()
        {
            this.LoadSlotNames();                       
            this.ChangeLang();
            this.AssignButtons();
            if (this.cmbSlot.Options.Count > 3) this.cmbSlot.Value = 3;
            else this.cmbSlot.Value = 0;                
            // A new navigator is created on each call and bound to this form.
            this.Nav = new TFormNavigator();
            this.Nav.Init();
            this.Nav.SetMainForm(this);
        }
        /// <summary>
        /// Puts the sixteen channel buttons into an array so LoadChannelNumber can address them by
        /// position 0 to 15. It must run before LoadChannelNumber, and each call replaces the
        /// array.
        /// </summary>
        private void AssignButtons()
        {
            this.Channels = new Button[16];
            this.Channels[0] = this.comChannel1;
            this.Channels[1] = this.comChannel2;
            this.Channels[2] = this.comChannel3;
            this.Channels[3] = this.comChannel4;
            this.Channels[4] = this.comChannel5;
            this.Channels[5] = this.comChannel6;
            this.Channels[6] = this.comChannel7;
            this.Channels[7] = this.comChannel8;
            this.Channels[8] = this.comChannel9;
            this.Channels[9] = this.comChannel10;
            this.Channels[10] = this.comChannel11;
            this.Channels[11] = this.comChannel12;
            this.Channels[12] = this.comChannel13;
            this.Channels[13] = this.comChannel14;
            this.Channels[14] = this.comChannel15;
            this.Channels[15] = this.comChannel16;
        }
        /// <summary>
        /// Rebuilds the slot list from scratch. It clears the current channel and slot selection
        /// (-1 each), adds the MODBUS, math-analog and math-digital entries at positions 0 to 2,
        /// then appends hardware slots 0 to 3 that are not cEMPTY.
        /// </summary>
        private void LoadSlotNames()
        {
            this.Channel = -1;
            this.SSlot = -1;
            this.cmbSlot.Options.Clear();
            this.STypes.Clear();
            this.STypes.Add(new TSlotItem(TUtils.Lang("MODBUS", "MODBUS"),-1,TSlotType.cMODBUS));
            this.STypes.Add(new TSlotItem(TUtils.Lang("MATEMATİK ANALOG", "MATH. ANALOG"),-1,TSlotType.cMATHA));
            this.STypes.Add(new TSlotItem(TUtils.Lang("MATEMATİK SAYISAL","MATH. DIGITAL"),-1,TSlotType.cMATHD));
            for (int i = 0; i < 4; i++)
            {
                // Empty slots are skipped, so a list position does not equal the hardware slot
                // number. For example, with only slots 0 and 2 occupied, positions 3 and 4 hold
                // Slot 0 and 2, named "1 ..." and "3 ...".
                if (TDevMan.Param.Slot[i].Type != TSlotType.cEMPTY)
                    this.STypes.Add(new TSlotItem(((Byte)(i+1)).ToString() + " " + TDevMan.Param.Slot[i].SlotLongTypeString() ,i,TDevMan.Param.Slot[i].Type));
            }
            this.cmbSlot.Options.Clear();            
            // Option names are copied in STypes order, which keeps the combo position and the
            // STypes index in step.
            for (int i = 0; i < this.STypes.Count; i++) this.cmbSlot.Options.Add(this.STypes[i].Name);            
            this.cmbSlot.KType = KeyTextButton.TKeyType.KeyOptions;
        }
        /// <summary>
        /// Returns how many channels the selected entry has. Analog input slots read their own
        /// count from the slot parameters; every other known type has a fixed count. Any unlisted
        /// type returns 0, which hides every channel button.
        /// </summary>
        private int ChannelCount()
        {
            switch (this.STypes[this.cmbSlot.Value].Type)
            {
                // Only hardware entries carry this type, so the Slot index used here is 0 to 3
                // rather than -1.
                case TSlotType.cAIN    : return TDevMan.Param.Slot[this.STypes[this.cmbSlot.Value].Slot].CC;
                case TSlotType.cAOUT   : return 4;
                case TSlotType.cAINS   : return 8;
                case TSlotType.cRELAY  : return 6;
                case TSlotType.cDIN    : return 16;
                case TSlotType.cDINV2  : return 16;
                case TSlotType.cINOUT  : return 8;
                case TSlotType.cDOUT   : return 16;
                case TSlotType.cMODBUS : return 16;
                case TSlotType.cMATHA  : return 16;
                case TSlotType.cMATHD  : return 16;

                default :                return 0;
            }
        }
        /// <summary>
        /// Labels and shows the sixteen buttons for the current page. Each button's Tag holds the
        /// zero-based channel number and its caption is one-based. For example, on page 1 the first
        /// button is channel 16 with caption "17".
        /// </summary>
        private void LoadChannelNumber()
        {
            int cnt = this.ChannelCount();

            for (int i = 0; i < 16 ; i++)
            {
                // Buttons past the channel count are hidden but still get their text and Tag
                // below. With an analog output slot (count 4) on page 0, buttons 4 to 15 are
                // hidden.
                int C = this.PageNo*16 + i;
                // Visibility compares the channel number C with the channel count, so only
                // channels that exist on the slot are shown. A relay slot (count 6) shows
                // buttons 0 to 5.
                if (C < cnt) 
                {
                    this.Channels[i].Visible = true;                    
                }
                else 
                {
                    this.Channels[i].Visible = false;
                }
                // Caption is C+1 so users see numbering from 1, while the Tag keeps the zero-based
                // C.
                this.Channels[i].Text =  (C+1).ToString();
                this.Channels[i].Tag = C;
            }
        }        
    }
}
