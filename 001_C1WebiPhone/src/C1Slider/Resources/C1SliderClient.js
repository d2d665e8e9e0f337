// Client side of C1Slider: the thumb is dragged or the track tapped, the decrement and increment
// buttons step by Step; each change of Value runs OnClientValueChanged(oSlider), lists
// "ValueChanged" for the server and, with AutoPostBack, posts back.
Type.registerNamespace("C1.Web.iPhone.C1Slider");
C1.Web.iPhone.C1Slider.C1Slider = function (element) {
    C1.Web.iPhone.C1Slider.C1Slider.initializeBase(this, [element]);
};
C1.Web.iPhone.C1Slider.C1Slider.prototype = {
    initialize: function () {
        C1.Web.iPhone.C1Slider.C1Slider.callBaseMethod(this, "initialize");
        var id = this.get_id(), self = this;
        this._track = $get(id + "_Track");
        this._region = $get(id + "_SelectedRegion");
        this._thumb = $get(id + "_Thumb");
        this._dec = $get(id + "_DecreBtn");
        this._inc = $get(id + "_IncreBtn");
        $addHandlers(this._dec, { click: function () { this._step(-1); } }, this);
        $addHandlers(this._inc, { click: function () { this._step(1); } }, this);
        var startValue;
        C1.Web.iPhone.trackPointer(this._track, function (p, e) {
            if (!self._enabled()) { return false; }
            if (e.target !== self._thumb) { self._setValue(self._valueAt(p.x)); }
            startValue = self.get_value();
            Sys.UI.DomElement.addCssClass(self._thumb, "C1Thumb-C1Active");
        }, function (dx) {
            var range = self._max() - self._min(), width = self._track.offsetWidth || 1;
            self._setValue(startValue + dx * range / width);
        }, function () {
            Sys.UI.DomElement.removeCssClass(self._thumb, "C1Thumb-C1Active");
            self._changed();
        });
        this._show();
        this.callHandler("OnClientLoad", ["sender", "eventargs"], [this, Sys.EventArgs.Empty]);
    },
    dispose: function () {
        if (this._dec) { $clearHandlers(this._dec); $clearHandlers(this._inc); }
        C1.Web.iPhone.C1Slider.C1Slider.callBaseMethod(this, "dispose");
    },
    _min: function () { return this.get_state().MinimumValue || 0; },
    _max: function () { var s = this.get_state(); return s.MaximumValue === undefined ? 100 : s.MaximumValue; },
    _enabled: function () { return this.get_state().Enabled !== false; },
    _valueAt: function (clientX) {
        var box = this._track.getBoundingClientRect(), width = box.width || 1;
        return this._min() + (clientX - box.left) * (this._max() - this._min()) / width;
    },
    _step: function (direction) {
        if (this._enabled()) { this.set_value(this.get_value() + direction * (this.get_state().Step || 1)); }
    },
    get_value: function () { return this.get_state().Value || 0; },
    set_value: function (value) {
        this._setValue(value);
        this._changed();
    },
    // Snaps the value to the steps from MinimumValue, keeps it in range, and moves the thumb.
    _setValue: function (value) {
        var min = this._min(), max = this._max(), step = this.get_state().Step || 1;
        value = min + Math.round((value - min) / step) * step;
        value = Math.max(min, Math.min(max, value));
        this.get_state().Value = value;
        this.saveState();
        this._show();
    },
    _changed: function () {
        var state = this.get_state();
        if (state.Value === this._reported) { return; }
        this._reported = state.Value;
        this.addClientEvent("ValueChanged");
        this.callHandler("OnClientValueChanged", ["oSlider"], [this]);
        if (state.AutoPostBack) { this.postBack(); }
    },
    _show: function () {
        var min = this._min(), max = this._max();
        if (this._reported === undefined) { this._reported = this.get_value(); }
        var percent = max > min ? (this.get_value() - min) * 100 / (max - min) : 0;
        this._region.style.width = percent + "%";
        this._thumb.style.left = percent + "%";
    }
};
C1.Web.iPhone.C1Slider.C1Slider.registerClass("C1.Web.iPhone.C1Slider.C1Slider", C1.Web.iPhone.C1Control);
if (typeof (Sys) !== "undefined") { Sys.Application.notifyScriptLoaded(); }
