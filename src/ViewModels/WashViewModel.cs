/*
 * Drives a dialog that washes the checked dispensers of an instrument and then runs a disposing
 * step, showing progress through bindable properties. The constructor subscribes to the facade's
 * InstrumentProcedure event, sets wash and soak defaults and fills Dispensers from the instrument.
 * Execute either starts a WashProcedure or, while one runs, aborts it. The event handler moves the
 * state along: a completed wash starts an EmptyProcedure for the same dispensers, and the next
 * completion resets the dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.VarioskanFlash.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Extensions;
using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
using Brimerel.MIP.UI.Reader.Module.Common.Models;
using Brimerel.MIP.UI.Reader.Module.Common.Resources;

namespace Brimerel.MIP.UI.InstrumentModule.ViewModels
{
	public class WashViewModel : ChildWindowViewModelBase<bool>
	{
		private IInstrumentFacade _facade;
		private Instrument _instrument;
		private IEventAggregator _eventAggregator;
		/// <summary>
		/// Set on error or abort and cleared only when a new wash starts; while set, Completed
		/// events are ignored.
		/// </summary>
		private bool _errorOccuredOrAborted;
		/// <summary>
		/// Filled by Execute and read by the Completed handler, so the disposing step uses the
		/// dispensers checked when the wash started.
		/// </summary>
		private IList<uint> _selectedDispensers;

		public WashViewModel(Action<bool> acceptActionCallback, IInstrumentFacade facade, Instrument instrument, IEventAggregator eventAggregator)
			: base(acceptActionCallback, Guid.NewGuid())
		{
			_facade = facade;
			_instrument = instrument;
			_eventAggregator = eventAggregator;
			// This subscription is removed only in Cancel.
			_facade.InstrumentProcedure += _facade_InstrumentProcedure;

			// Defaults: 5 wash cycles within 1..30 and a soak time of 10 within 1..60, both
			// stepping by 1.
			WashMax = 30;
			WashMin = SoakMin = 1;
			WashIncrement = SoakIncrement = 1;
			WashCycle = 5;
			SoakMax = 60;
			SoakTime = 10;
			OperationButtonHeader = Header = ReaderCommonModule.Wash;
			ExecutionText = ReaderCommonModule.WashingText;

			Dispensers = new ObservableCollection<DispenserModel>();

			if (instrument != null)
			{
				// Sorted by dispenser number, so the list, and the ids later taken from it, are in
				// ascending order.
				IDispenserParameters [] dispenserParameters = instrument.GetDispenserParameters().OrderBy(o=>o.Dispenser).ToArray();
				StringBuilder name = new StringBuilder();
				foreach (IDispenserParameters dispenserParameter in dispenserParameters)
				{
					name.Append(ReaderCommonModule.Dispenser);
					name.Append(" ");
					name.Append(dispenserParameter.Name);
					// Each entry is named from the localized dispenser prefix, a space and the
					// parameter name; the builder is cleared after each so names do not run
					// together.
					Dispensers.Add(new DispenserModel { Dispenser = dispenserParameter.Dispenser, IsSelected = false, Name = name.ToString() });
					name.Clear();
				}
			}

			// Enabled only while at least one dispenser is checked; the same command also acts as
			// the abort button while operating.
			this.ExecuteCommand = new RelayCommand(o => Execute(),
				o => Dispensers.Any(c => c.IsSelected));
			this.CancelCommand = new RelayCommand(o => Cancel());
		}

		public RelayCommand ExecuteCommand { get; set; }

		public ExecutionProgressCircleViewModel ExecutionProgressVm { get; private set; }

		public ObservableCollection<DispenserModel> Dispensers { get; set; }

		public bool IsOperating
		{
			get { return Get<bool>(); }
			set { Set(value); }
		}

		public bool IsSoaking
		{
			get { return Get<bool>(); }
			set { Set(value); }
		}

		public String OperationButtonHeader
		{
			get { return Get<string>(); }
			set { Set(value); }
		}

		public String Header
		{
			get { return Get<string>(); }
			set { Set(value); }
		}

		public String ExecutionText
		{
			get { return Get<string>(); }
			set { Set(value); }
		}

		public UInt32 WashMax
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public UInt32 WashMin
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public UInt32 WashCycle
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public Int32 WashIncrement
		{
			get { return Get<Int32>(); }
			set { Set(value); }
		}

		public UInt32 SoakMax
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public UInt32 SoakMin
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public UInt32 SoakTime
		{
			get { return Get<UInt32>(); }
			set { Set(value); }
		}

		public Int32 SoakIncrement
		{
			get { return Get<Int32>(); }
			set { Set(value); }
		}

		public override bool CanExecuteAcceptCommand()
		{
			return true;
		}

		private void Cancel()
		{
			base.Cancel(null);
			_facade.InstrumentProcedure -= _facade_InstrumentProcedure;
		}

		private void _facade_InstrumentProcedure(object sender, InstrumentProcedureEventArgs e)
		{
			switch (e.Status)
			{
				case InstrumentProcedureStatus.Started:
					IsOperating = true;
					OperationButtonHeader = ReaderCommonModule.Abort;
					break;
				case InstrumentProcedureStatus.Error:
					IsOperating = false;
					OperationButtonHeader = Header;
					_errorOccuredOrAborted = true;
					// Messages are joined with CRLF after each one, e.g. two messages A and B give
					// "A\r\nB\r\n"; nothing is published when IsError is false.
					StringBuilder sb = new StringBuilder();
					if (e.IsError)
					{
						foreach (string message in e.Messages)
						{
							sb.Append(message);
							sb.Append("\r\n");
						}

						_eventAggregator.GetEvent<SendMessage>().Publish(new SendMessagePayload() { Message = sb.ToString(), SendMessageType = SendMessagePayload.MessageType.Error });
					}
					break;
				case InstrumentProcedureStatus.Completed:
					if (!_errorOccuredOrAborted)
					{
						//run the disposing procedure
						if (e.Procedure == InstrumentAsyncProcedures.Wash)
						{
							// Maps each checked dispenser to its syringe size; Dictionary.Add
							// throws if the same dispenser number appears twice in the instrument
							// parameters.
							Dictionary<UInt32, UInt32> syringeSizes = new Dictionary<uint, uint>();
							foreach (IDispenserParameters parameter in _instrument.GetDispenserParameters())
							{
								foreach (UInt32 dispenser in _selectedDispensers.Where(dispenser => dispenser == parameter.Dispenser))
								{
									syringeSizes.Add(dispenser, parameter.SyringeSize);
								}
							}
							this.ExecutionText = ReaderCommonModule.DisposingText;
							// Re-sorts by dispenser number, e.g. {2:x, 1:y} becomes {1:y, 2:x},
							// before the map is handed to EmptyProcedure.
							syringeSizes = syringeSizes.OrderBy(i => i.Key).ToDictionary(x => x.Key, x => x.Value);
							EmptyProcedure procedure = new EmptyProcedure(syringeSizes);
							_facade.ExecuteInstrumentProcedure(_instrument.SerialNumber, procedure);
						}
						else
						{
							// Reached when a procedure other than Wash completes, such as the
							// EmptyProcedure started above, and returns the dialog to its idle
							// state.
							ExecutionText = ReaderCommonModule.WashingText;
							_selectedDispensers.Clear();
							IsOperating = false;
							OperationButtonHeader = Header;
						}
					}
					break;
				default:
					break;
			}
		}

		private void Execute()
		{
			if (this.IsOperating)
			{
				// Abort also sets the flag, so a Completed event for the aborted run does not
				// start the disposing step.
				_facade.Abort(_instrument.SerialNumber);
				_errorOccuredOrAborted = true;
				IsOperating = false;
				OperationButtonHeader = Header;
			}
			else
			{
				//get the dispensers
				_selectedDispensers = Dispensers.Where(dispenser => dispenser.IsSelected).Select(dispenser => dispenser.Dispenser).ToList();
				if (_selectedDispensers.Any())
				{
					_errorOccuredOrAborted = false;
					// The soak time is sent only when soaking is on, otherwise 0.
					UInt32 soakTime = IsSoaking ? SoakTime : 0;

					WashProcedure procedure = new WashProcedure(_selectedDispensers, WashCycle, soakTime, InstrumentAsyncProcedures.Wash);
					_facade.ExecuteInstrumentProcedure(_instrument.SerialNumber, procedure);
				}

			}
		}
	}
}
