// Drives the page in headless Chromium: the trigger buttons are hidden, choosing lock type 2
// lists its locks, and the Kill button of the WS-E row removes that row.
const { chromium } = require('playwright-core');
(async () => {
    const browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox'] });
    const page = await browser.newPage();
    await page.goto(process.argv[2]);
    if (await page.isVisible('#GetLockBtn') || await page.isVisible('#KillBtn')) throw new Error('trigger buttons shown');
    await page.selectOption('#SessionSelect', '2');
    const row = page.locator('tr', { hasText: 'WS-E' });
    await row.locator('input[value=Kill]').click();
    await row.waitFor({ state: 'detached' });
    await browser.close();
})().catch(e => { console.error(e.message); process.exit(1); });
