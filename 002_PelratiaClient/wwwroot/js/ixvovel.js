// The page functions that the client calls through IJSRuntime (Services/JSInstaller.cs).
window.IXVOVEL = {
    installPrompt: null,

    // True once the browser has offered to install the app.
    canInstallPWA: function () {
        return window.IXVOVEL.installPrompt !== null;
    },

    installPWA: async function () {
        const prompt = window.IXVOVEL.installPrompt;
        if (prompt === null) return;
        window.IXVOVEL.installPrompt = null;
        await prompt.prompt();
    },

    // Calls back into .NET each time the element scrolls into view (Components/Common/VisibilityTrigger).
    observeVisibility: function (element, dotNetRef) {
        const observer = new IntersectionObserver(entries => {
            if (entries.some(e => e.isIntersecting)) dotNetRef.invokeMethodAsync('Visible');
        });
        observer.observe(element);
        return observer;
    },

    // Hands the secret key to the browser extension with this id.
    authExtension: function (id, key) {
        if (window.chrome && chrome.runtime && chrome.runtime.sendMessage) {
            chrome.runtime.sendMessage(id, { type: "authenticate", key: key.value });
        } else {
            window.postMessage({ type: "IXVOVEL-authenticate", extensionId: id, key: key.value }, window.location.origin);
        }
    }
};

window.addEventListener("beforeinstallprompt", function (e) {
    e.preventDefault();
    window.IXVOVEL.installPrompt = e;
});
