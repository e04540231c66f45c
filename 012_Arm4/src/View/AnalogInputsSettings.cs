/*
 * Builds one AnalogInputSettings per chain of the loaded config and publishes them as a list with
 * one selected entry that is kept on the same chain across reloads. Disposing the page disposes
 * every entry and the selected one. The ASU variant runs the base rebuild first and then records
 * whether any rebuilt entry is telemetry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;


// ReSharper disable once CheckNamespace
namespace Arm4.View
{
class AnalogInputsSettings : PageViewModel
{
public AnalogInputSettings _selectedSignal;

public List<AnalogInputSettings> Signals { get; private set; }
public bool OscColumnsVisible { get; set; } = false;

public bool OscColumnEnabled => MainViewModel.AllowUserPermission(Terminal200Permissions.S_Osc);

public AnalogInputSettings SelectedSignal
{
	get => _selectedSignal;
	set
	{
		// A null selection is ignored, so the previous entry stays selected.
		if (value == null)
			return;
		_selectedSignal = value;
		_selectedSignal.UpdateSettings();
		OnPropertyChanged("HasUcfData");
		OnPropertyChanged("SelectedSignal");
	}
}

public bool HasUcfData => _selectedSignal.UcfData != null;
public bool BaseValShrt_TransfCoeff_HarmonicClmnsVis { get; set; } = true;

protected override void OnUpdate(CzgConfig2 config)
{
Signals = config.ChainList.Select(c => new AnalogInputSettings(this, c)).ToList();

OnPropertyChanged(() => Signals);
// Reselects the entry on the previous chain, or the first entry when nothing was selected before.
SelectedSignal = Signals.FirstOrDefault(x => _selectedSignal == null || x.Chain == _selectedSignal.Chain);
}

protected override void Dispose(bool disposing)
{
base.Dispose(disposing);
if (Signals != null)
{
foreach (var chain in Signals)
{
chain.Dispose();
}
}
SelectedSignal?.Dispose();
}
}

class AnalogInputsAsuSettings : AnalogInputsSettings
{

public bool HasTelemetryChain { get; set; }

protected override void OnUpdate(CzgConfig2 config)
{
base.OnUpdate(config);

// This must run after base.OnUpdate, because Signals is only rebuilt there.
HasTelemetryChain = Signals.Any(s => s.IsTelemetry);
}
}
}
