/*
 * Binds an encoder setup panel to the shared string table ObjectData.LEVEL_2 and picks which rows
 * and list entries to show from the drive model string in ObjectData.LEVEL_0[0]. EnterPanel
 * rebuilds the combo box lists for that model, then copies the stored values into the controls.
 * Key presses and selection changes write each edited value back into its LEVEL_2 slot. Two
 * reusable pop-ups edit the motor and load encoder configuration words and send their results back
 * when they close. UpdateCollape raises evtUpdateCollapeData with a motor and encoder summary
 * after edits that change it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
	public partial class PanelSetupEncoder : UserControl
	{
		#region Initialize

		#region Events
		/// <summary>
		/// Raised only from UpdateCollape, and only when a handler is attached, with a summary
		/// built from LEVEL_2 slots 0, 1, 2 and either 20 or 3.
		/// </summary>
		public event ReceiveCollapseMotorDataHandler evtUpdateCollapeData;

		/// <summary>
		/// Each pop-up is created once with the panel and reused on every button click, so its
		/// close handler is attached only once, in the constructor.
		/// </summary>
		PanelEncConfigPopUp popUpEncConfig = new PanelEncConfigPopUp();
		PanelEncConfigPopUp popUpLoadEncConfig = new PanelEncConfigPopUp();
		#endregion
		#region Construction Function  
		public PanelSetupEncoder()
		{
			this.InitializeComponent();

			#region Check overflow
			// The upper bounds 65535, 2147483647 and 4294967295 are the largest unsigned 16-bit,
			// signed 32-bit and unsigned 32-bit values, matching the word and double-word calls
			// that use them.
			txtPitch.SetRangeWord(0, 0, 0, 65535);												// LEVEL_2
			txtLinearScale.SetRangeWord(0, 0, 0, 65535);										// LEVEL_2
			txtCommutCurrent.SetRangeWord(0, 0, 0, 1000);										// LEVEL_2

			// Commutation time is the only field here with a lower bound above zero (500).
			txtCommutTime.SetRangeWord(0, 0, 500, 5000);										// LEVEL_2

			txtEncRes.SetRangeDWord(0, 0, 0, 1073741824);										// LEVEL_2

			txtGPeriod.SetRangeWord(0, 0, 0, 65535);											// LEVEL_2

			txtSBDistance.SetRangeDWord(0, 0, 0, 2147483647);									// LEVEL_2
			txtMoverLen.SetRangeDWord(0, 0, 0, 2147483647);										// LEVEL_2

			txtEncConfig.SetRangeDWord(0, 0, 0, 4294967295);									// LEVEL_2
			txtLoadEncConfig.SetRangeDWord(0, 0, 0, 4294967295);								// LEVEL_2

			#endregion

			// EncoderConfig popup
			popUpEncConfig.evtClosePanel += new EventHandler(GetResultEncoderConfig);
			// The load pop-up reports to its own handler, which writes only slot 31, so the two
			// configuration words never overwrite each other.
			popUpLoadEncConfig.evtClosePanel += new EventHandler(GetResultLoadEncoderConfig);
		}
		#endregion

		#region ReadParameters
		/// <summary>
		/// Must run after InitControl, because the stored indices select entries from the
		/// model-specific lists that InitControl builds. Setting SelectedIndex here fires the
		/// SelectionChanged handlers once the combos are loaded, and they write the same values
		/// back.
		/// </summary>
		void ReadParameters()
		{
			txtPitch.tb.Text = ObjectData.LEVEL_2[19];
			txtLinearScale.tb.Text = ObjectData.LEVEL_2[20];
			cmbCommutMethod.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_2[21]);
			txtCommutCurrent.tb.Text = ObjectData.LEVEL_2[22];
			txtCommutTime.tb.Text = ObjectData.LEVEL_2[23];

			// Slot 2 holds the encoder type as an index into the list built for the current model.
			cmbEncType.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_2[2]);		// LEVEL_2 --> ObjectData.LEVEL_2[2] = (SelectedIndex);
			txtEncRes.tb.Text = ObjectData.LEVEL_2[25];
			txtGPeriod.tb.Text = ObjectData.LEVEL_2[26];
			cmbEncConf.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_2[27]);

			// Slots 29 and 30 mean different things per model: sensor board distance and mover
			// length on L7MMT, or motor encoder config and load encoder type on PHOX.
			if (ObjectData.LEVEL_0[0] == "L7MMT")
			{
				txtSBDistance.tb.Text = ObjectData.LEVEL_2[29];
				txtMoverLen.tb.Text = ObjectData.LEVEL_2[30];
			}
			else if (ObjectData.LEVEL_0[0] == "PHOX")
			{
				txtEncConfig.tb.Text = ObjectData.LEVEL_2[29];
				cmbLoadEncType.SelectedIndex = Convert.ToInt16(ObjectData.LEVEL_2[30]);
				txtLoadEncConfig.tb.Text = ObjectData.LEVEL_2[31];
			}

			// Slot 6 set to "1" marks a linear motor. This runs after EnalbledPanel, so its
			// stpEncRes setting overrides the one made there, for example re-enabling resolution
			// on an L7MMT rotary motor.
			if (ObjectData.LEVEL_2[6] == "1")
			{
				stpLinearSetup.IsEnabled = true;
				stpEncRes.IsEnabled = false;
			}
			else
			{
				stpLinearSetup.IsEnabled = false;
				stpEncRes.IsEnabled = true;
			}
		}

		#endregion
		#region Action Function

		/// <summary>
		/// Call order matters: the lists and row states must exist before ReadParameters selects
		/// entries in them.
		/// </summary>
		public void EnterPanel()
		{
			InitControl();
			ReadParameters();
		}

		void InitControl()
		{
			#region Communication mode
			cmbCommutMethod.Items.Clear();
			cmbCommutMethod.Items.Add("Use Hall");
			cmbCommutMethod.Items.Add("Optimum Search 1");
			cmbCommutMethod.Items.Add("Stepper Open Loop 1");
			cmbCommutMethod.Items.Add("Optimum Search 2");
			cmbCommutMethod.Items.Add("Stepper Open Loop 2");
			#endregion

			// Hidden for every model first; only the PHOX branch below shows these rows again.
			stpMotorEncConfig.Visibility = stpUseLoadEnc.Visibility = Visibility.Collapsed;

			#region Encoder Type
			cmbEncType.Items.Clear();
			
			// The combo index is stored as the parameter value, so entry order within each list
			// must not change. That is why iX7NH keeps "Reserved" placeholders to hold later
			// entries at fixed indices.
			if (ObjectData.LEVEL_0[0] == "L7C")
			{
				cmbEncType.Items.Add("Quad. A lead B");     // L7C
				cmbEncType.Items.Add("BiSS(C) Absolute");   // L7C
				cmbEncType.Items.Add("BiSS(B) Absolute");   // L7C
			}
			else if (ObjectData.LEVEL_0[0] == "L7MMT")
			{
				cmbEncType.Items.Add("Quad. A lead B");                 // L7MMT
				cmbEncType.Items.Add("Quad. B lead A");                 // L7MMT
				cmbEncType.Items.Add("BiSS(B) Absolute");               // L7MMT
				cmbEncType.Items.Add("BiSS(C)_12Bit_Multi-turn");       // L7MMT
				cmbEncType.Items.Add("BiSS(C) Absolute");               // L7MMT
				cmbEncType.Items.Add("Tamagawa Single-turn");           // L7MMT
				cmbEncType.Items.Add("Tamagawa Multi-turn");            // L7MMT
				cmbEncType.Items.Add("Sinusoidal");                     // L7MMT
				cmbEncType.Items.Add("Analog Hall");                    // L7MMT        
				cmbEncType.Items.Add("Sinusoidal2Biss");                // L7MMT 	
				cmbEncType.Items.Add("Biss_General");                   // L7MMT            
				cmbEncType.Items.Add("Panasonic single-turn");          // L7MMT
				cmbEncType.Items.Add("Panasonic multi-turn");           // L7MMT
				cmbEncType.Items.Add("EnDat 2.2");                      // L7MMT        
				cmbEncType.Items.Add("Panasonic A6");                   // L7MMT   
				cmbEncType.Items.Add("TW29");                           // L7MMT
			}
			else if (ObjectData.LEVEL_0[0] == "iX7NH")
			{
				cmbEncType.Items.Add("Quad. A lead B");                 // iX7
				cmbEncType.Items.Add("Quad. B lead A");                 // iX7
				cmbEncType.Items.Add("BiSS(B) Absolute");               // iX7
				cmbEncType.Items.Add("Reserved");
				cmbEncType.Items.Add("BiSS(C) Absolute");               // iX7
				cmbEncType.Items.Add("Reserved");
				cmbEncType.Items.Add("Tamagawa Multi-turn");            // iX7
				cmbEncType.Items.Add("Sinusoidal");                     // iX7-Hiperface,Hall 1V-pp
				cmbEncType.Items.Add("Analog Hall");                    // iX7
				cmbEncType.Items.Add("Reserved");
				cmbEncType.Items.Add("Biss_General");                   // iX7  
				cmbEncType.Items.Add("Panasonic single-turn");          // iX7
				cmbEncType.Items.Add("Panasonic multi-turn");           // iX7
				cmbEncType.Items.Add("Reserved");
				cmbEncType.Items.Add("Panasonic A6");                   // iX7 
				cmbEncType.Items.Add("Nikon");                          // iX7
				cmbEncType.Items.Add("SSI");                            // iX7
			}
			else if (ObjectData.LEVEL_0[0] == "PHOX")
			{
				// In the PHOX list the index equals the code noted beside each entry, starting
				// with "Not selected" at 0.
				cmbEncType.Items.Add("Not selected");                       //0x00

				cmbEncType.Items.Add("Quadrature, Port A");                 //0x01
				cmbEncType.Items.Add("Quadrature, Port B");                 //0x02
				cmbEncType.Items.Add("BiSS, Port A");                       //0x03
				cmbEncType.Items.Add("BiSS, Port B");                       //0x04
				cmbEncType.Items.Add("Sinusoidal, Port B");                 //0x05
				cmbEncType.Items.Add("Analog hall, Port B");                //0x06
				cmbEncType.Items.Add("SSI, Port A");                        //0x07
				cmbEncType.Items.Add("SSI, Port B");                        //0x08
				cmbEncType.Items.Add("Panasonic, Port A");                  //0x09
				cmbEncType.Items.Add("Panasonic, Port B");                  //0x0A
				cmbEncType.Items.Add("Tamagawa, Port A");                   //0x0B
				cmbEncType.Items.Add("Tamagawa, Port B");                   //0x0C
				cmbEncType.Items.Add("EnDat, Port A");                      //0x0D
				cmbEncType.Items.Add("EnDat, Port B");                      //0x0E
				cmbEncType.Items.Add("Resolver, Port B");                   //0x0F
				cmbEncType.Items.Add("BiSS converter(sinusoidal), Port A");//0x10
				cmbEncType.Items.Add("BiSS converter(sinusoidal), Port B");//0x11
				cmbEncType.Items.Add("BiSS converter(analog hall), Port A");//0x12
				cmbEncType.Items.Add("BiSS converter(analog hall), Port B");//0x13
				cmbEncType.Items.Add("Nikon/Sanyo, Port A");                //0x14
				cmbEncType.Items.Add("Nikon/Sanyo, Port B");                //0x15


				// Only PHOX fills the load encoder list, and it uses the same codes as the motor
				// list.
				cmbLoadEncType.Items.Clear();
				cmbLoadEncType.Items.Add("Not selected");                   //0x00

				cmbLoadEncType.Items.Add("Quadrature, Port A");             //0x01
				cmbLoadEncType.Items.Add("Quadrature, Port B");             //0x02
				cmbLoadEncType.Items.Add("BiSS, Port A");                   //0x03
				cmbLoadEncType.Items.Add("BiSS, Port B");                   //0x04
				cmbLoadEncType.Items.Add("Sinusoidal, Port B");             //0x05
				cmbLoadEncType.Items.Add("Analog hall, Port B");            //0x06
				cmbLoadEncType.Items.Add("SSI, Port A");                    //0x07
				cmbLoadEncType.Items.Add("SSI, Port B");                    //0x08
				cmbLoadEncType.Items.Add("Panasonic, Port A");              //0x09
				cmbLoadEncType.Items.Add("Panasonic, Port B");              //0x0A
				cmbLoadEncType.Items.Add("Tamagawa, Port A");               //0x0B
				cmbLoadEncType.Items.Add("Tamagawa, Port B");               //0x0C
				cmbLoadEncType.Items.Add("EnDat, Port A");                  //0x0D
				cmbLoadEncType.Items.Add("EnDat, Port B");                  //0x0E
				cmbLoadEncType.Items.Add("Resolver, Port B");               //0x0F
				cmbLoadEncType.Items.Add("BiSS converter(sinusoidal), Port A");//0x10
				cmbLoadEncType.Items.Add("BiSS converter(sinusoidal), Port B");//0x11
				cmbLoadEncType.Items.Add("BiSS converter(analog hall), Port A");//0x12
				cmbLoadEncType.Items.Add("BiSS converter(analog hall), Port B");//0x13
				cmbLoadEncType.Items.Add("Nikon/Sanyo, Port A");            //0x14
				cmbLoadEncType.Items.Add("Nikon/Sanyo, Port B");            //0x15


				// Unchecking the box keeps the load encoder rows hidden until the user checks it.
				// EnalbledPanel also collapses them for every model except L7MMT.
				stpMotorEncConfig.Visibility = stpUseLoadEnc.Visibility = Visibility.Visible;
				cbUseLoadEnc.IsChecked = false;
			}
			else   //L7P
			{
				// Any model string not matched above gets this list.
				cmbEncType.Items.Add("Quad. A lead B");                 //iX5-20NP	
				cmbEncType.Items.Add("Quad. B lead A");                 //iX5-20NP
				cmbEncType.Items.Add("BiSS(B) Absolute");               //iX5-20NP
				cmbEncType.Items.Add("BiSS(C)_12Bit_Multi-turn");       //iX5-20NP
				cmbEncType.Items.Add("BiSS(C) Absolute");               //iX5-20NP
				cmbEncType.Items.Add("Tamagawa Single-turn");           //iX5-20NP
				cmbEncType.Items.Add("Tamagawa Multi-turn");            //iX5-20NP
				cmbEncType.Items.Add("Sinusoidal");                     //iX5-20NP
				cmbEncType.Items.Add("Analog Hall");                    //iX5-20NP
				cmbEncType.Items.Add("Sinusoidal2Biss");                //iX5-20NP 
				cmbEncType.Items.Add("Biss_General");                   //iX5-20NP  
				cmbEncType.Items.Add("Panasonic single-turn");          //iX5-20NP
				cmbEncType.Items.Add("Panasonic multi-turn");           //iX5-20NP
				cmbEncType.Items.Add("EnDat 2.2");                      //iX5-20NP 
				cmbEncType.Items.Add("Panasonic A6");                   //iX5-20NP  
			}
			#endregion

			#region Encdoer Configuration
			cmbEncConf.Items.Clear();
			cmbEncConf.Items.Add("Config 0");
			cmbEncConf.Items.Add("Config 1");
			cmbEncConf.Items.Add("Config 2");
			#endregion
			EnalbledPanel();
		}

		/// <summary>
		/// L7MMT disables the commutation, resolution, configuration and grid period rows and shows
		/// the sensor distance and mover length rows. Every other model gets the opposite.
		/// </summary>
		void EnalbledPanel()
		{
			if (ObjectData.LEVEL_0[0] == "L7MMT")
			{
				stpLinearScale.IsEnabled = stpCommutCurrent.IsEnabled = stpCommutMethod.IsEnabled = stpCommutTime.IsEnabled = false;
				stpEncConf.IsEnabled = stpEncRes.IsEnabled = stpGPeriod.IsEnabled = false;

				stpSenBD.Visibility = Visibility.Visible;
				stpMoverLen.Visibility = Visibility.Visible;
			}
			else
			{
				stpLinearScale.IsEnabled = stpCommutCurrent.IsEnabled = stpCommutMethod.IsEnabled = stpCommutTime.IsEnabled = true;
				stpEncConf.IsEnabled = stpEncRes.IsEnabled = stpGPeriod.IsEnabled = true;

				stpSenBD.Visibility = Visibility.Collapsed;
				stpMoverLen.Visibility = Visibility.Collapsed;
				stpLoadEncConfig.Visibility = stpLoadEncType.Visibility = Visibility.Collapsed;
			}
		}

		public void ExitPanel()
		{
		}

		#endregion
		#endregion

		#region Event of Controls

		#region mathod
		/// <summary>
		/// Casting the index to ushort turns -1 (no selection, as after Items.Clear) into 65535, so
		/// cleared lists are ignored.
		/// </summary>
		private void cmbCommutMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores events raised before the control is loaded, such as during
			// InitializeComponent.
			if (!cmbCommutMethod.IsLoaded) return;
			if ((ushort)cmbCommutMethod.SelectedIndex == 65535) return;

			// LEVEL_2
			ObjectData.LEVEL_2[21] = Convert.ToString(cmbCommutMethod.SelectedIndex);

			// Index 0 is "Use Hall", which needs no commutation current or time, so those rows are
			// disabled.
			if (cmbCommutMethod.SelectedIndex == 0)
			{
				stpCommutCurrent.IsEnabled = stpCommutTime.IsEnabled = false;
			}
			else
			{
				stpCommutCurrent.IsEnabled = stpCommutTime.IsEnabled = true;
			}
		}

		/// <summary>
		/// Stores the encoder type in both slot 2 and slot 24. On L7MMT, index 15 (the sixteenth
		/// entry, "TW29") is stored as "91" instead of 15; every other case stores the index
		/// itself.
		/// </summary>
		private void cmbEncType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!cmbEncType.IsLoaded) return;
			if ((ushort)cmbCommutMethod.SelectedIndex == 65535) return;

			// LEVEL_2
			if (cmbEncType.SelectedIndex == 15 && ObjectData.LEVEL_0[0] == "L7MMT")
				ObjectData.LEVEL_2[2] = ObjectData.LEVEL_2[24] = "91";
			else
				ObjectData.LEVEL_2[2] = ObjectData.LEVEL_2[24] = Convert.ToString(cmbEncType.SelectedIndex);

			// The comparison is exact, so only lists with a plain "Sinusoidal" entry (L7MMT, iX7NH
			// and the default list) can enable grid period. PHOX's "Sinusoidal, Port B" does not
			// match, and L7C has no such entry, so those models always disable the row.
			if (cmbEncType.SelectedItem.ToString() == "Sinusoidal")
				stpGPeriod.IsEnabled = true;
			else
				stpGPeriod.IsEnabled = false;

			// Slot 2 feeds the summary's EncType, so the summary is sent again after every type
			// change.
			UpdateCollape();

			// Keeps an open PHOX motor pop-up in step with the new type by reloading it.
			if (ObjectData.LEVEL_0[0] == "PHOX" && popUpEncConfig.isPanelActive())
			{
				popUpEncConfig.Enc_Type = cmbEncType.SelectedItem.ToString();
				popUpEncConfig.EnterPanel();
			}
		}

		/// <summary>
		/// Writes slot 30, which also holds mover length for L7MMT. This list is only filled for
		/// PHOX.
		/// </summary>
		private void cmbLoadEncType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!cmbLoadEncType.IsLoaded) return;
			if ((ushort)cmbLoadEncType.SelectedIndex == 65535) return;

			// LEVEL_2
			ObjectData.LEVEL_2[30] = Convert.ToString(cmbLoadEncType.SelectedIndex);

			if (ObjectData.LEVEL_0[0] == "PHOX" && popUpLoadEncConfig.isPanelActive())
			{
				popUpLoadEncConfig.Enc_Type = cmbLoadEncType.SelectedItem.ToString();
				popUpLoadEncConfig.EnterPanel();
			}
		}

		/// <summary>
		/// Slot 27 stores the index 0 to 2 for "Config 0" to "Config 2".
		/// </summary>
		private void cmbEncConf_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!cmbEncConf.IsLoaded) return;
			if ((ushort)cmbCommutMethod.SelectedIndex == 65535) return;

			// LEVEL_2
			ObjectData.LEVEL_2[27] = Convert.ToString(cmbEncConf.SelectedIndex);
		}
		#endregion
		/// <summary>
		/// Resolution is kept in both slot 3 and slot 25 and pushed to the motor pop-up.
		/// Convert.ToUInt32 needs text that parses as an unsigned 32-bit number. UpdateCollape runs
		/// on every key press, whether or not the value changed.
		/// </summary>
		private void txtEncRes_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtEncRes.IsChanged())
			{
				ObjectData.LEVEL_2[3] = ObjectData.LEVEL_2[25] = txtEncRes.tb.Text;
				popUpEncConfig.EncoderST = Convert.ToUInt32(txtEncRes.tb.Text);
				popUpEncConfig.EnterPanel();
			}

			UpdateCollape();
		}

		private void txtGPeriod_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtGPeriod.IsChanged())
			{
				ObjectData.LEVEL_2[26] = txtGPeriod.tb.Text;
			}
		}

		private void txtPitch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtPitch.IsChanged())
			{
				ObjectData.LEVEL_2[19] = txtPitch.tb.Text;
			}
		}

		/// <summary>
		/// Slot 20 is the resolution shown in the linear motor summary, so a change here resends
		/// it.
		/// </summary>
		private void txtLinearScale_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtLinearScale.IsChanged())
			{
				ObjectData.LEVEL_2[20] = txtLinearScale.tb.Text;

				UpdateCollape(); 
			}
		}

		private void txtCommutCurrent_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtCommutCurrent.IsChanged())
			{
				ObjectData.LEVEL_2[22] = txtCommutCurrent.tb.Text;
			}
		}

		private void txtCommutTime_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtCommutTime.IsChanged())
			{
				ObjectData.LEVEL_2[23] = txtCommutTime.tb.Text;
			}
		}

		/// <summary>
		/// Slot 29 is also the motor encoder config on PHOX, so this field and txtEncConfig share
		/// storage.
		/// </summary>
		private void txtSBDistance_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtSBDistance.IsChanged())
			{
				ObjectData.LEVEL_2[29] = txtSBDistance.tb.Text;
			}
		}

		/// <summary>
		/// Shares slot 30 with the PHOX load encoder type.
		/// </summary>
		private void txtMoverLen_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (txtMoverLen.IsChanged())
			{
				ObjectData.LEVEL_2[30] = txtMoverLen.tb.Text;
			}
		}

		/// <summary>
		/// Builds the summary's EncRes by adding a unit to a stored value. A linear motor (slot 6 =
		/// "1") uses slot 20 with " nm", so "500" becomes "500 nm". Otherwise it uses slot 3 with "
		/// ppr", so "2048" becomes "2048 ppr".
		/// </summary>
		private void UpdateCollape()
		{
			if (evtUpdateCollapeData != null)
			{
				if (ObjectData.LEVEL_2[6] == "1")	// Linear motor
				{
					evtUpdateCollapeData(new ReceiveMotorDataEventArgs
					{
						Select_Manual = ObjectData.LEVEL_2[0],
						MotorID = ObjectData.LEVEL_2[1],
						EncType = ObjectData.LEVEL_2[2],
						EncRes = ObjectData.LEVEL_2[20] + " nm"
					});
				}
				else                               // Rotary motor
				{
					evtUpdateCollapeData(new ReceiveMotorDataEventArgs
					{
						Select_Manual = ObjectData.LEVEL_2[0],
						MotorID = ObjectData.LEVEL_2[1],
						EncType = ObjectData.LEVEL_2[2],
						EncRes = ObjectData.LEVEL_2[3] + " ppr"
					});
				}
			}
		}
		#endregion

		#region Event of EncoderConfig
		/// <summary>
		/// Runs when the motor pop-up closes. It copies the configuration word into slot 29 and the
		/// pop-up's resolution text into slots 3 and 25, updating the text boxes in the same
		/// assignments.
		/// </summary>
		private void GetResultEncoderConfig(object sender, EventArgs e)
		{
			// LEVEL_2
			txtEncConfig.tb.Text = ObjectData.LEVEL_2[29] = popUpEncConfig.MotorEncoderConfig.ToString();
			txtEncRes.tb.Text = ObjectData.LEVEL_2[3] = ObjectData.LEVEL_2[25] = popUpEncConfig.txtEncST.tb.Text;

			UpdateCollape();
		}

		/// <summary>
		/// Only the configuration word comes back from the load pop-up; its resolution field is
		/// hidden and disabled.
		/// </summary>
		private void GetResultLoadEncoderConfig(object sender, EventArgs e)
		{
			// LEVEL_2
			txtLoadEncConfig.tb.Text = ObjectData.LEVEL_2[31] = popUpLoadEncConfig.MotorEncoderConfig.ToString();
		}

		/// <summary>
		/// Loads the pop-up from the current controls before EnterPanel, so the pop-up starts from
		/// the panel's values. Both text boxes must hold numbers that fit an unsigned 32-bit value.
		/// </summary>
		private void btnEncConfig_Click(object sender, RoutedEventArgs e)
		{
			popUpEncConfig.lbEncST.Visibility = popUpEncConfig.txtEncST.Visibility = Visibility.Visible;

			popUpEncConfig.Enc_Type = cmbEncType.SelectedItem.ToString();
			popUpEncConfig.EncoderST = Convert.ToUInt32(txtEncRes.tb.Text);
			popUpEncConfig.MotorEncoderConfig = Convert.ToUInt32(txtEncConfig.tb.Text);
			popUpEncConfig.EnterPanel();
			popUpEncConfig.Show();
			// Set after Show, keeping the pop-up above other windows.
			popUpEncConfig.Topmost = true;
		}

		private void btnLoadEncConfig_Click(object sender, RoutedEventArgs e)
		{
			// The load encoder has no resolution to edit, so its field and label are hidden.
			popUpLoadEncConfig.lbEncST.Visibility = popUpLoadEncConfig.txtEncST.Visibility = Visibility.Collapsed;

			popUpLoadEncConfig.Enc_Type = cmbLoadEncType.SelectedItem.ToString();
			popUpLoadEncConfig.txtEncST.IsEnabled = false;
			popUpLoadEncConfig.MotorEncoderConfig = Convert.ToUInt32(txtLoadEncConfig.tb.Text);
			popUpLoadEncConfig.EnterPanel();
			popUpLoadEncConfig.Show();
			popUpLoadEncConfig.Topmost = true;
		}

		#endregion

		#region Event for auxiliary encoder
		/// <summary>
		/// Checking the box shows the load encoder type and config rows; unchecking collapses them
		/// again.
		/// </summary>
		private void cbUseLoadEnc_Checked(object sender, RoutedEventArgs e)
		{
			stpLoadEncConfig.Visibility = stpLoadEncType.Visibility = Visibility.Visible;
		}

		private void cbUseLoadEnc_Unchecked(object sender, RoutedEventArgs e)
		{
			stpLoadEncConfig.Visibility = stpLoadEncType.Visibility = Visibility.Collapsed;
		}

		#endregion
	}
}
