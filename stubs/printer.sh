#!/usr/bin/env bash
# Stand-in for a real printer: makes Debian's CUPS with the cups-pdf virtual printer the default
# printer, so that PrintDocument.Print() under Mono finds one. Printed pages land as PDF files in
# ~/PDF a moment after printing.
set -euo pipefail
if [ ! -x /usr/sbin/cupsd ] || [ ! -e /usr/lib/cups/backend/cups-pdf ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q cups printer-driver-cups-pdf
fi
running() { LC_ALL=C lpstat -r 2> /dev/null | grep -qx 'scheduler is running'; }
running || /usr/sbin/cupsd
for i in $(seq 1 50); do running && break; sleep 0.2; done
if ! lpstat -v PDF > /dev/null 2>&1; then
    lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
fi
lpadmin -d PDF
